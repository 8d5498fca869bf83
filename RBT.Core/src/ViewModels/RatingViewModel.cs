/*
 * Edits one rating shared by a set of exercises. Init takes their ids as a semicolon-separated
 * string and shows the first exercise's rating. Save writes the current Rating to every listed
 * exercise in one Update call, then closes.
 */
using System;
using System.Collections.Generic;
using Ralsavik.Core;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;

namespace RBT.Core.ViewModels
{
    public class RatingViewModel : BaseViewModel
    {
        private IExerciseService ExerciseService { get; }
        public RatingViewModel()
        {
            ExerciseService = Mvx.Resolve<IExerciseService>();
            _ExerciseIds = new List<string>();
        }

        public void Init(string exercises)
        {
            if (exercises == null)
                return;

            // Empty parts are skipped, so "a;;b;" gives ids a and b; at least one id must remain
            // for the lookup below.
            foreach (string id in exercises.Split(';'))
                if (id.Length >= 1)
                    _ExerciseIds.Add(id);
            Rating = ExerciseService.Get(_ExerciseIds[0]).Rating;
        }

        public IMvxCommand CloseCmd
        {
            get { return new MvxCommand(DoClose); }
        }

        readonly List<string> _ExerciseIds;
        int _Rating;
        public int Rating
        {
            get { return _Rating; }
            set
            {
                _Rating = value;
                RaisePropertyChanged(() => Rating);
            }
        }

        void DoClose()
        {
            ChangePresentation(new ClosePresentationHint());
        }

        public IMvxCommand Save
        {
            get { return new MvxCommand(DoSave); }
        }

        void DoSave()
        {
            var exos = new List<Exercise>();
            // Every listed exercise receives the same value, whatever its own rating was.
            foreach (string id in _ExerciseIds)
            {
                var exo = ExerciseService.Get(id);
                exo.Rating = Rating;
                exos.Add(exo);
            }

             ExerciseService.Update(exos, true);
            ChangePresentation(new ClosePresentationHint());
        }
    }
}
