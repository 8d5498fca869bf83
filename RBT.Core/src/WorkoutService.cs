/*
 * Holds the runtime state of one workout session: the current workout, the counters, the elapsed
 * time and the phase flags. It persists that state through MvvmCross bundles. PrepareWorkout must
 * run before a session starts. It refuses when there are no band combos; otherwise it resets the
 * workout and the core counters, and for quick workouts it copies the user's timing preferences.
 * SaveStateToBundle writes each value as a string under a key prefixed with the runtime type name.
 * ReloadFromBundle parses those values back, then either finds the custom workout again by its Id
 * or builds a new quick workout.
 */
namespace RBT.Core
{
    using Acr.UserDialogs;
    using MvvmCross.Core.ViewModels;
    using MvvmCross.Platform;
    using Ralsavik.Core;
    using System.Linq;

    public class WorkoutService : BaseService, IWorkoutService
    {
        private IBandComboService BandComboService { get; }

        private IUserService UserService { get; }

        private IWorkout _CurrentWorkout;

        public WorkoutService()
            : base()
        {
            this.BandComboService = Mvx.Resolve<IBandComboService>();
            this.UserService = Mvx.Resolve<IUserService>();
        }

        public IWorkout CurrentWorkout
        {
            get
            {
                return _CurrentWorkout;
            }
            set
            {
                _CurrentWorkout = value;
                // Publishes on every assignment, even when the value is unchanged or null. The
                // message is CurrentChangedMsg<CustomWorkout> even when a QuickWorkout is
                // assigned.
                Messenger.Publish(new CurrentChangedMsg<CustomWorkout>());
            }
        }

        public int Count { get; set; }

        public double TotalTime { get; set; }

        public bool IsPaused { get; set; }

        public bool WorkoutStarted { get; set; }

        public bool IsRest { get; set; }

        public bool FirstSideDone { get; set; }

        public bool IsChangingSides { get; set; }

        public int SelectedExercise { get; set; }

        public int CurrentSet { get; set; }

        public CustomWorkout CustomWorkout
        {
            // The as-cast gives null when no workout is set or when it is a different type, so
            // CustomWorkout and QuickWorkout are never both non-null.
            get { return this.CurrentWorkout as CustomWorkout; }
        }

        public QuickWorkout QuickWorkout
        {
            get { return this.CurrentWorkout as QuickWorkout; }
        }

        public bool PrepareWorkout()
        {
            // With no band combos, this shows an alert and returns false before anything is reset.
            if (this.BandComboService.All.Count == 0)
            {
                UserDialogs.Instance.Alert(Strings.NoBandsDesc, Strings.NoBands, Strings.OK);
                return false;
            }

            // CurrentWorkout must already be set, because Reset is called on it without a null
            // check. CurrentSet, IsRest, FirstSideDone and IsChangingSides are not reset here.
            this.CurrentWorkout.Reset();
            this.Count = 0;
            this.TotalTime = 0;
            this.IsPaused = false;
            this.WorkoutStarted = false;

            // Only quick workouts take the user's default timings; a custom workout keeps its own
            // values.
            if (this.QuickWorkout != null)
            {
                this.CurrentWorkout.DefaultRestTime = UserService.User.DefaultRestTime;
                this.CurrentWorkout.AddTimeChangingBands = UserService.User.AddTimeChangingBands;
                this.CurrentWorkout.AddTimeChangingPosition = UserService.User.AddTimeChangingPosition;
                this.CurrentWorkout.TimeToChangeSides = UserService.User.TimeToChangeSides;
            }

            return true;
        }

        // Keeping state
        public void SaveStateToBundle(IMvxBundle bundle)
        {
            // For example, a Count of 3 is stored as "3" under "WorkoutServiceCount". A subclass
            // would produce different keys because the prefix is the runtime type name.
            bundle.Data[this.GetType().Name + "Count"] = this.Count.ToString();
            bundle.Data[this.GetType().Name + "CurrentSet"] = this.CurrentSet.ToString();
            bundle.Data[this.GetType().Name + "TotalTime"] = this.TotalTime.ToString();
            bundle.Data[this.GetType().Name + "IsPaused"] = this.IsPaused.ToString();
            bundle.Data[this.GetType().Name + "WorkoutStarted"] = this.WorkoutStarted.ToString();
            bundle.Data[this.GetType().Name + "IsRest"] = this.IsRest.ToString();
            bundle.Data[this.GetType().Name + "FirstSideDone"] = this.FirstSideDone.ToString();
            bundle.Data[this.GetType().Name + "IsChangingSides"] = this.IsChangingSides.ToString();

            if (this.CustomWorkout != null)
            {
                // Only the Id of the custom workout is stored here; the workout then writes its
                // own progress into the same bundle.
                bundle.Data[this.GetType().Name + "CustomId"] = this.CustomWorkout.Id;
                this.CustomWorkout.SaveStateToBundle(bundle);
            }

            if (this.QuickWorkout != null)
            {
                // Only the presence of this key matters, because ReloadFromBundle checks
                // ContainsKey and never reads the value.
                bundle.Data[this.GetType().Name + "Quick"] = "1";
                this.QuickWorkout.SaveStateToBundle(bundle);
            }
        }

        public void ReloadFromBundle(IMvxBundle state)
        {
            // Each key is optional; a missing key leaves the current value unchanged. A malformed
            // value makes Parse throw a FormatException.
            if (state.Data.ContainsKey(this.GetType().Name + "Count"))
            {
                this.Count = int.Parse(state.Data[this.GetType().Name + "Count"]);
            }

            if (state.Data.ContainsKey(this.GetType().Name + "CurrentSet"))
            {
                this.CurrentSet = int.Parse(state.Data[this.GetType().Name + "CurrentSet"]);
            }

            if (state.Data.ContainsKey(this.GetType().Name + "TotalTime"))
            {
                this.TotalTime = double.Parse(state.Data[this.GetType().Name + "TotalTime"]);
            }

            if (state.Data.ContainsKey(this.GetType().Name + "IsPaused"))
            {
                this.IsPaused = bool.Parse(state.Data[this.GetType().Name + "IsPaused"]);
            }

            if (state.Data.ContainsKey(this.GetType().Name + "WorkoutStarted"))
            {
                this.WorkoutStarted = bool.Parse(state.Data[this.GetType().Name + "WorkoutStarted"]);
            }

            if (state.Data.ContainsKey(this.GetType().Name + "IsRest"))
            {
                this.IsRest = bool.Parse(state.Data[this.GetType().Name + "IsRest"]);
            }

            if (state.Data.ContainsKey(this.GetType().Name + "FirstSideDone"))
            {
                this.FirstSideDone = bool.Parse(state.Data[this.GetType().Name + "FirstSideDone"]);
            }

            if (state.Data.ContainsKey(this.GetType().Name + "IsChangingSides"))
            {
                this.IsChangingSides = bool.Parse(state.Data[this.GetType().Name + "IsChangingSides"]);
            }

            // A saved custom Id is checked first, and the quick marker is used only when there is
            // no custom Id.
            if (state.Data.ContainsKey(this.GetType().Name + "CustomId"))
            {
                var savedId = state.Data[this.GetType().Name + "CustomId"];
                // The saved Id is looked up among loaded custom workouts; if none matches,
                // CurrentWorkout becomes null and there is no progress to restore.
                this.CurrentWorkout = MvvmCross.Platform.Mvx.Resolve<ICustomWorkoutService>().All.FirstOrDefault(c => c.Id == savedId);
                // The setter has already published the change message before this line, so
                // subscribers see the workout before its progress is restored.
                this.CurrentWorkout?.ReloadFromBundle(state);
            }
            else if (state.Data.ContainsKey(this.GetType().Name + "Quick"))
            {
                // The QuickWorkout property reads the workout that was just assigned. Reset runs
                // before the reload, so any field missing from the bundle keeps its reset value.
                // The user's timing preferences are not copied again here.
                this.CurrentWorkout = new QuickWorkout();
                this.QuickWorkout.Reset();
                this.QuickWorkout.ReloadFromBundle(state);
            }
        }
    }
}
