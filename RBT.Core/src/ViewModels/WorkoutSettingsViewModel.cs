/*
 * Edits the timing settings of the selected custom workout: default rest time, time to change
 * sides, and extra time for changing bands or position. Each display property reads
 * WorkoutService.CustomWorkout and appends the seconds label. Each Select method opens a number
 * prompt seeded with the current value; when the user confirms, it writes the new value onto that
 * shared workout object and persists it through CustomWorkoutService.Update.
 */
using Ralsavik.Core;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;

namespace RBT.Core.ViewModels
{
    public class WorkoutSettingsViewModel : BaseViewModel
    {
        public override string Title { get{ return Strings.WorkoutSettings; } }

        #region Properties

        private ICustomWorkoutService CustomWorkoutService { get; }
        private IWorkoutService WorkoutService { get; }
        #endregion

        #region Constructors

        public WorkoutSettingsViewModel() : base()
        {
            CustomWorkoutService = Mvx.Resolve<ICustomWorkoutService>();
            WorkoutService = Mvx.Resolve<IWorkoutService>();
            SubscribeModel<CustomWorkout>();

    
        }

        #endregion

        /// <summary>
        /// Values are shown as whole seconds; for example, a DefaultRestTime of 45 reads as 45
        /// followed by the seconds label.
        /// </summary>
        public string DefaultRestTime { get { return WorkoutService.CustomWorkout.DefaultRestTime + " " + Strings.secs; } }

        public string TimeToChangeSides { get { return WorkoutService.CustomWorkout.TimeToChangeSides + " " + Strings.secs; } }

        public string AddTimeChangingBands { get { return WorkoutService.CustomWorkout.AddTimeChangingBands + " " + Strings.secs; } }

        public string AddTimeChangingPosition { get { return WorkoutService.CustomWorkout.AddTimeChangingPosition+ " " + Strings.secs; } }

        #region Commands

        public IMvxCommand SelectDefaultRestTimeCmd => new MvxCommand(SelectDefaultRestTime);

        private void SelectDefaultRestTime()
        {

            var cfg = new NumberConfig()
            {
                Title = Strings.TimeRest,
                Value = WorkoutService.CustomWorkout.DefaultRestTime,
				OnAction = (res) =>
				{
					// Cancel leaves the workout untouched. On OK the value is set on the shared
					// CustomWorkout object itself, so other view models reading
					// WorkoutService.CustomWorkout see the same object.
					if(res.Ok)
					{
						WorkoutService.CustomWorkout.DefaultRestTime = res.Value;
						CustomWorkoutService.Update(WorkoutService.CustomWorkout, true);
					}
					
				}
            };

            MuUserDialogs.Instance.Prompt(cfg);

        }


		public IMvxCommand SelectTimeToChangeSidesCmd => new MvxCommand(SelectTimeToChangeSides);

		private void SelectTimeToChangeSides()
		{

			var cfg = new NumberConfig()
			{
				Title = Strings.TimeChangeSide,
				Value = WorkoutService.CustomWorkout.TimeToChangeSides,
				OnAction = (res) =>
				{
					if (res.Ok)
					{
						// This follows the same pattern as the rest-time prompt: only a confirmed
						// entry is written and then saved.
						WorkoutService.CustomWorkout.TimeToChangeSides = res.Value;
						CustomWorkoutService.Update(WorkoutService.CustomWorkout, true);
					}

				}
			};

			MuUserDialogs.Instance.Prompt(cfg);

		}


		public IMvxCommand SelectAddTimeChangingPositionCmd => new MvxCommand(SelectAddTimeChangingPosition);

		private void SelectAddTimeChangingPosition()
		{

			var cfg = new NumberConfig()
			{
				Title = Strings.TimeChangePosition,
				Value = WorkoutService.CustomWorkout.AddTimeChangingPosition,
				OnAction = (res) =>
				{
					if (res.Ok)
					{
						// Holds the extra seconds added when switching position; it is stored and
						// saved like the others.
						WorkoutService.CustomWorkout.AddTimeChangingPosition = res.Value;
						CustomWorkoutService.Update(WorkoutService.CustomWorkout, true);
					}

				}
			};

			MuUserDialogs.Instance.Prompt(cfg);

		}


		public IMvxCommand SelectAddTimeChangingBandsCmd => new MvxCommand(SelectAddTimeChangingBands);

		private void SelectAddTimeChangingBands()
		{

			var cfg = new NumberConfig()
			{
				Title = Strings.TimeChangeBands,
				Value = WorkoutService.CustomWorkout.AddTimeChangingBands,
				OnAction = (res) =>
				{
					if (res.Ok)
					{
						// Holds the extra seconds for changing bands, confirmed and saved the same
						// way.
						WorkoutService.CustomWorkout.AddTimeChangingBands = res.Value;
						CustomWorkoutService.Update(WorkoutService.CustomWorkout, true);
					}

				}
			};

			MuUserDialogs.Instance.Prompt(cfg);

		}
		#endregion
	}
}
