/*
 * Lists exercises for settings, both as the flat ExerciseService.All list and grouped through
 * ExerciseGroup.AllGroups(). It steps the resistance of selected exercises up or down through band
 * combos and opens rating, editing and adding screens. Each entry point has two overloads. One
 * takes indices into Exercises, the other takes (group index, item index) pairs into
 * ExerciseGroups. Rating, editing and adding are open only to pro users. Others get a shared
 * confirm dialog whose OK action opens the buy screen.
 */
using Acr.UserDialogs;
using Ralsavik.Core;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace RBT.Core.ViewModels
{
    public class ExerciseSettingsViewModel : BaseViewModel
    {
        public override string Title
        {
            get { return Strings.ExerciseSettings; }
        }

        IExerciseService ExerciseService { get; }
        IUserService UserService { get; }
        IBandComboService BandComboService { get; }

        public ExerciseSettingsViewModel()
        {
            ExerciseService = Mvx.Resolve<IExerciseService>();
            BandComboService = Mvx.Resolve<IBandComboService>();
            UserService = Mvx.Resolve<IUserService>();

            // Any Exercise model change re-raises both list properties, so flat and grouped views
            // refresh together.
            SubscribeModel<Exercise>(OnExerciseChanged);

            // Built once and reused. Each gated action sets Message just before showing it.
            _NeedProConfig = new ConfirmConfig
            {
                CancelText = Strings.Cancel,
                OkText = Strings.MoreInfo,
                Title = Strings.NeedPro,
            };
            _NeedProConfig.OnAction = result =>
            {
                if (result)
                {
                    ShowBuy();
                }
            };
        }

        void OnExerciseChanged()
        {
            RaisePropertyChanged("ExerciseGroups");
            RaisePropertyChanged("Exercises");
        }

        /// <summary>
        /// Positions index into Exercises. The exercise objects are changed in place, then all
        /// changed ones are saved in one Update call.
        /// </summary>
        public async Task IncreaseResistance(List<int> positions)
        {
            List<Exercise> toUpdate = new List<Exercise>();
            foreach (int i in positions)
            {
                var preset = BandComboService.NextBandCombo(Exercises[i].MinWeight, Exercises[i].MaxWeight);
                // A null combo means no next step exists for that range, so that exercise is left
                // unchanged and not saved.
                if (preset == null) continue;
                Exercise ex = Exercises[i];
                ex.MinWeight = preset.MinWeight;
                ex.MaxWeight = preset.MaxWeight;
                toUpdate.Add(ex);
            }

            await ExerciseService.Update(toUpdate, true);
        }

        public async Task DecreaseResistance(List<int> positions)
        {
            List<Exercise> toUpdate = new List<Exercise>();
            foreach (int i in positions)
            {
                var preset = BandComboService.PreviousBandCombo(Exercises[i].MinWeight, Exercises[i].MaxWeight);
                if (preset == null) continue;
                Exercise ex = Exercises[i];
                ex.MinWeight = preset.MinWeight;
                ex.MaxWeight = preset.MaxWeight;
                toUpdate.Add(ex);
            }

            await ExerciseService.Update(toUpdate, true);
        }

        /// <summary>
        /// Each tuple is (group index, index within that group). ExerciseGroups is rebuilt by
        /// AllGroups() on every access inside the loop.
        /// </summary>
        public void IncreaseResistance(List<System.Tuple<int, int>> positions)
        {
            List<Exercise> toUpdate = new List<Exercise>();
            foreach (var tuple in positions)
            {
                var ex = ExerciseGroups[tuple.Item1].Exercises[tuple.Item2];
                var preset = BandComboService.NextBandCombo(ex.MinWeight, ex.MaxWeight);
                if (preset == null) continue;
                ex.MinWeight = preset.MinWeight;
                ex.MaxWeight = preset.MaxWeight;
                toUpdate.Add(ex);
            }

            // The task from Update is not awaited here, so this returns before the save completes.
            ExerciseService.Update(toUpdate, true);
        }

        public void DecreaseResistance(List<System.Tuple<int, int>> positions)
        {
            List<Exercise> toUpdate = new List<Exercise>();
            foreach (var tuple in positions)
            {
                var exercise = ExerciseGroups[tuple.Item1].Exercises[tuple.Item2];
                var preset = BandComboService.PreviousBandCombo(exercise.MinWeight, exercise.MaxWeight);
                if (preset == null) continue;
                exercise.MinWeight = preset.MinWeight;
                exercise.MaxWeight = preset.MaxWeight;
                toUpdate.Add(exercise);
            }

            ExerciseService.Update(toUpdate, true);
        }

        public List<ExerciseGroup> ExerciseGroups
        {
            get
            {
                // A fresh list is returned on each get, not a stored one.
                return ExerciseGroup.AllGroups();
            }
        }

        public List<Exercise> Exercises
        {
            get { return ExerciseService.All; }
        }

        public IMvxCommand ChangeRating
        {
            get { return new MvxCommand<List<int>>(DoChangeRating); }
        }

        public bool IsPro
        {
            get { return UserService.IsPro; }
        }

        public void DoChangeRating(List<int> positions)
        {
            // Builds a semicolon-terminated id list, e.g. exercises with Ids 3 and 7 give "3;7;",
            // which is passed to RatingViewModel as the exercises parameter.
            string ids = "";
            foreach (int i in positions)
            {
                ids += Exercises[i].Id + ";";
            }

            if (UserService.IsPro)
            {
                ShowViewModel<RatingViewModel>(new { exercises = ids });
            }
            else
            {
                _NeedProConfig.Message = Strings.RatingNeedPro;
                UserDialogs.Instance.Confirm(_NeedProConfig);
            }
        }

        public void ShowBuy()
        {
            ShowViewModel<BuyViewModel>();
        }

        public void DoChangeRating(List<System.Tuple<int, int>> positions)
        {
            string ids = "";
            foreach (var tuple in positions)
            {
                ids += ExerciseGroups[tuple.Item1].Exercises[tuple.Item2].Id + ";";
            }

            if (UserService.IsPro)
            {
                ShowViewModel<RatingViewModel>(new { exercises = ids });
            }
            else
            {
                _NeedProConfig.Message = Strings.RatingNeedPro;
                UserDialogs.Instance.Confirm(_NeedProConfig);
            }
        }

        public IMvxCommand Edit
        {
            get { return new MvxCommand<Exercise>(DoEdit); }
        }

        public void DoEdit(Exercise exercise)
        {
            if (UserService.IsPro)
            {
                // The chosen exercise becomes the service's current one, which the add/edit screen
                // is opened against.
                ExerciseService.Current = exercise;
                ShowViewModel<AddExerciseViewModel>();
            }
            else
            {
                _NeedProConfig.Message = Strings.AddExerciseNeedPro;
                UserDialogs.Instance.Confirm(_NeedProConfig);
            }
        }

        readonly ConfirmConfig _NeedProConfig;

        public IMvxCommand AddExercise
        {
            get { return new MvxCommand(DoAddExercise); }
        }

        void DoAddExercise()
        {
            if (UserService.IsPro)
            {
                // Clears Current before opening the same screen used for editing, so no earlier
                // exercise stays selected.
                ExerciseService.Current = null;
                ShowViewModel<AddExerciseViewModel>();
            }
            else
            {
                _NeedProConfig.Message = Strings.AddExerciseNeedPro;
                UserDialogs.Instance.Confirm(_NeedProConfig);
            }
        }
    }
}
