/*
 * Shows the summary after a workout finishes and records it as a completed workout. Start waits
 * for any state restore, builds the summary text from the static Calories and Time values, saves a
 * CompletedWorkout with its items unless a restored bundle shows it was already saved, and sends
 * the text to the watch service. The exercise list can then be adjusted: IncreaseResistance and
 * DecreaseResistance move chosen exercises to the next or previous band combination and persist
 * them.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Ralsavik.Core;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;

namespace RBT.Core.ViewModels
{
    public class WorkoutEndViewModel : BaseViewModel
    {
        private readonly IExerciseService ExerciseService;
		private readonly IBandComboService BandComboService;
		private readonly ICompletedWorkoutService CompletedWorkoutService;
		private readonly IUserService UserService;
		private readonly IWorkoutService WorkoutService;
		private readonly IWatchService WatchService;
		/// <summary>
		/// These are static, so Start reads whatever values were stored in them before this screen
		/// opened. Time is in seconds.
		/// </summary>
		public static int Calories;
		public static int Time;
		private bool _isSaved = false;
		private string _text;
		private List<Exercise> _exercises;

		public override string Title { get { return Strings.WorkoutFinished; } }

		public WorkoutEndViewModel() : base()
        {
            ExerciseService = Mvx.Resolve<IExerciseService>();
			BandComboService = Mvx.Resolve<IBandComboService>();
			CompletedWorkoutService = Mvx.Resolve<ICompletedWorkoutService>();
			UserService = Mvx.Resolve<IUserService>();
			WorkoutService = Mvx.Resolve<IWorkoutService>();
			WatchService = Mvx.Resolve<IWatchService>();
			SubscribeModel<Exercise>(OnExerciseChanged);


		}

		public async override void Start()
		{ 

			base.Start();

			await WaitForRestore();

			Exercises = WorkoutService.CurrentWorkout.GetExercises();
			// Time is split into minutes and zero-padded seconds, so a Time of 125 shows as 2:05.
			Text = string.Format("{0} {1}:{2} {3} {4} {5}", Strings.WorkoutEnd1, Time / 60, (Time % 60).ToString("00"), Strings.WorkoutEnd2, Calories, Strings.Calories);

			// A restored instance has _isSaved set to true by ReloadFromBundle, so the workout is
			// not stored a second time.
			if (!_isSaved)
			{
				var completed = new CompletedWorkout(WorkoutService.CurrentWorkout, Calories, Time);
				var items = WorkoutService.CurrentWorkout.GetItems();
				var compItems = new List<CompletedWorkoutItem>();
				var pos = 0;
				foreach(var item in items)
				{
					var compItem = new CompletedWorkoutItem(item);
					// Positions follow the order that GetItems returns, starting at 0.
					compItem.Position = pos;
					pos++;
					compItems.Add(compItem);
				}
				CompletedWorkoutService.Add(completed, compItems);
			}

			WatchService.EndWorkout(Text);

        }

		public void Init()
		{
			_isSaved = false;
		}

		protected override void SaveStateToBundle(IMvxBundle bundle)
		{
			base.SaveStateToBundle(bundle);
			// Every saved bundle carries this flag, so a view model recreated from it skips the
			// save in Start.
			bundle.Data["WorkoutEndViewModel_isSaved"] = "1";
		}

		protected override void ReloadFromBundle(IMvxBundle state)
		{
			base.ReloadFromBundle(state);
			if (state.Data.ContainsKey("WorkoutEndViewModel_isSaved"))
			{
				_isSaved = true;
			}
		}

		private void OnExerciseChanged()
		{
			Exercises = WorkoutService.CurrentWorkout?.GetExercises();
		}

		public bool IsPro { get { return UserService.IsPro; } }

		public string Text { get { return _text; } set { _text = value; RaisePropertyChanged(() => Text); } }

		public List<Exercise> Exercises { get { return _exercises; } set { _exercises = value; RaisePropertyChanged(() => Exercises); } }

		public async Task IncreaseResistance(List<int> positions)
		{
			var exercises = new List<Exercise>();
			foreach (var pos in positions)
			{
				// Each entry in positions is an index into Exercises. When no next combination
				// exists, that exercise is skipped. The Exercise objects in the list are changed
				// in place, and then only the changed ones are passed to Update.
				var combo = BandComboService.NextBandCombo(Exercises[pos].MinWeight, Exercises[pos].MaxWeight);
				if (combo != null)
				{
					var exercise = Exercises[pos];
					exercise.MinWeight = combo.MinWeight;
					exercise.MaxWeight = combo.MaxWeight;
					exercises.Add(exercise);
				}
			}

			await ExerciseService.Update(exercises, true);
		}


		public async Task DecreaseResistance(List<int> positions)
		{
			var exercises = new List<Exercise>();
			foreach (var pos in positions)
			{
				var combo = BandComboService.PreviousBandCombo(Exercises[pos].MinWeight, Exercises[pos].MaxWeight);
				if (combo != null)
				{
					var exercise = Exercises[pos];
					exercise.MinWeight = combo.MinWeight;
					exercise.MaxWeight = combo.MaxWeight;
					exercises.Add(exercise);
				}
			}

			await ExerciseService.Update(exercises, true);
		}



		public IMvxCommand End => new MvxCommand(() => 
		{
			ChangePresentation(new ReturnHomePresentationHint());
		} );
    }
}
