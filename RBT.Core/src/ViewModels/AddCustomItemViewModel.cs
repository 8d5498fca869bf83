/*
 * Edits the custom workout item held as Current by CustomWorkoutItemService, so the service is the
 * single source of the item. Start creates and adds a new item when none is current, seeded from
 * values stored on the user. Each setter and dialog callback writes a field and calls Update right
 * away. Choosing an exercise goes through an index in WorkoutService: the selection screen sets it
 * and publishes a message, which this view model answers. Stop copies the set options back to the
 * user as defaults for the next item.
 */
using System;
using RBT.Core;
using Ralsavik.Core;
using MvvmCross.Core.ViewModels;
using System.Collections.Generic;
using MvvmCross.Platform;
using Acr.UserDialogs;

namespace RBT.Core.ViewModels
{
	public class AddCustomItemViewModel: BaseViewModel
	{
		#region Properties
		public override string Title { get { return Strings.WorkoutItem;  } }

		IExerciseService ExerciseService{ get; }
		IUserService UserService { get; }
		ICustomWorkoutItemService CustomWorkoutItemService { get;}
		IWorkoutService WorkoutService { get; }

		/// <summary>
		/// Reads through to the service on every access, so it can be null before Start runs. Most
		/// properties below assume it is not.
		/// </summary>
		CustomWorkoutItem WorkoutItem {
			get { return CustomWorkoutItemService.Current; }
		}
		#endregion

		#region Contructors
		public AddCustomItemViewModel ()
		{
			ExerciseService = Mvx.Resolve<IExerciseService> ();
			UserService = Mvx.Resolve<IUserService> ();
			CustomWorkoutItemService = Mvx.Resolve<ICustomWorkoutItemService> ();
			WorkoutService = Mvx.Resolve<IWorkoutService> ();

			SubscribeModel<Exercise> (nameof(Exercises));
			SubscribeModel<CustomWorkoutItem> ();
			Subscribe<SelectedExerciseChangedMsg> (OnSelectedExerciseChanged);

			AddMenuItem (Strings.Delete, "ic_delete_white_24dp", Delete, true);
		}

		void OnSelectedExerciseChanged(SelectedExerciseChangedMsg msg)
		{
			// The index refers to ExerciseService.All, the same list the selection screen shows,
			// so both lists must keep the same order.
			SelectedExercise = Exercises [WorkoutService.SelectedExercise];
		}

		public override async void Start()
		{
			base.Start();
			//Make sure the models are loaded properly
			await WaitForSyncContext ();

			// With no exercises, nothing is created and the item stays null. Stop checks for that
			// case.
			if (WorkoutItem == null) {
				if (Exercises.Count < 1)
					return;
				// The item starts on the first exercise, and its set options are the ones Stop
				// last saved on the user.
				CustomWorkoutItemService.Current = new CustomWorkoutItem {
					ExerciseId = Exercises [0].Id,
					IsTimed = UserService.User.CustomIsTimed,
					NbSets = UserService.User.CustomNbSets,
					NbReps = UserService.User.CustomNbReps,
					Time = UserService.User.CustomTime,
					RestBetweenSets = UserService.User.CustomRestBetweenSets,
					TimeToChangeSides = WorkoutService.CustomWorkout.TimeToChangeSides
				};
				// The add is not awaited, so Start returns before it finishes.
				WorkoutService.CustomWorkout.AddCustomWorkoutItem(WorkoutItem).Forget();
			}
		}
		#endregion

		#region Exercise
		public List<Exercise> Exercises {
			get { return ExerciseService.All; }
		}

		public Exercise SelectedExercise {
			get { return WorkoutItem.Exercise; }
			// Assigning an exercise saves the item at once. IsOneSided reads from this exercise.
			set { 
				WorkoutItem.Exercise = value;
				CustomWorkoutItemService.Update (WorkoutItem);
			}
		}

		public bool IsOneSided {
			get { return SelectedExercise.IsOneSided; }
		}
		#endregion

		#region Type
		public bool IsTimed {
			get { return WorkoutItem.IsTimed; }
			set {
				WorkoutItem.IsTimed = value;
				CustomWorkoutItemService.Update (WorkoutItem);
			}
		}
		#endregion

		#region NbSets
		/// <summary>
		/// Rest between sets only applies with two or more sets, and SelectRestBetweenSets ignores
		/// taps otherwise.
		/// </summary>
		public bool IsMultipleSets {
			get { return WorkoutItem.NbSets > 1; }
		}

		public string RestBetweenSets {
			// Built by concatenation: a rest of 30 shows as "30 " followed by the localized
			// seconds word.
			get { return ""+WorkoutItem.RestBetweenSets+" "+Strings.secs; }
		}

		public string TimeToChangeSides {
			get { return "" + WorkoutItem.TimeToChangeSides + " " + Strings.secs; } 
		}

		public string NbSets {
			get { return ""+WorkoutItem.NbSets;}
		}

		public string SetType {
			get { return IsTimed ? Strings.Time : Strings.Reps; }
		}

		public IMvxCommand Delete {
			get{ return new MvvmCross.Core.ViewModels.MvxCommand (DoDelete); }
		}

		void DoDelete()
		{
			CustomWorkoutItemService.Delete (WorkoutItem);
			Close(this);
		}

		public void DoSelectExercise()
		{
			// The list opens on this item's exercise, so picking another row always changes it.
			WorkoutService.SelectedExercise = SelectedExercisePosition;
			// SelectExerciseViewModel reads this index back as its selected row.
			ShowViewModel<SelectExerciseViewModel>();
		}

		#endregion

		#region Duration
		/// <summary>
		/// One value stands for either Time or NbReps, chosen by IsTimed. The other field keeps its
		/// value, so switching type shows the earlier number again. For example, with Time 30,
		/// NbReps 15 and IsTimed false, it reads 15, and setting 20 changes only NbReps.
		/// </summary>
		public int Duration {
			get { return IsTimed ? WorkoutItem.Time : WorkoutItem.NbReps; }
			set { 
				if (IsTimed)
					WorkoutItem.Time = value;
				else
					WorkoutItem.NbReps = value;
				
				CustomWorkoutItemService.Update (WorkoutItem);
			}
		}

		public string DurationStr
		{
			get { return ""+Duration+" "+(IsTimed ? Strings.secs : Strings.reps2); }
		}
		#endregion

		#region Event Handler
		public override void Stop ()
		{
			base.Stop ();
			// Nothing to save when Start created no item.
			if (WorkoutItem == null)
				return;

			//Save current settings for next custom workout item
			User user = UserService.User;
			// TimeToChangeSides is not compared or stored here, so its default comes only from the
			// workout read in Start.
			if (user.CustomIsTimed != WorkoutItem.IsTimed 
				|| user.CustomNbSets != WorkoutItem.NbSets
				|| user.CustomNbReps != WorkoutItem.NbReps
				|| user.CustomTime != WorkoutItem.Time
				|| user.CustomRestBetweenSets != WorkoutItem.RestBetweenSets) {
				// Runs only when at least one value differs, so SaveUser is called only on a
				// change. The save is not awaited.
				UserService.User.CustomIsTimed = WorkoutItem.IsTimed;
				UserService.User.CustomNbSets = WorkoutItem.NbSets;
				UserService.User.CustomNbReps = WorkoutItem.NbReps;
				UserService.User.CustomTime = WorkoutItem.Time;
				UserService.User.CustomRestBetweenSets = WorkoutItem.RestBetweenSets;
				UserService.SaveUser ().Forget();
			}
		}
		#endregion

		#region Methods
		public IMvxCommand SelectNbSetsCmd {
			get{ return new MvvmCross.Core.ViewModels.MvxCommand (SelectNbSets); }
		}

		void SelectNbSets()
		{
			// Only this prompt sets a minimum, which keeps at least one set. The other prompts
			// here give no bounds.
			var config = new NumberConfig {
				Title = Strings.SetOf,
				Value = WorkoutItem.NbSets,
				MinValue = 1,

				OnAction = (res) => {
					// A cancelled dialog leaves the item unchanged.
					if (res.Ok) {
						WorkoutItem.NbSets = res.Value;
						CustomWorkoutItemService.Update (WorkoutItem);
					}
				}
			};
			MuUserDialogs.Instance.Prompt(config);
		}

		public IMvxCommand SelectRestBetweenSetsCmd {
			get{ return new MvvmCross.Core.ViewModels.MvxCommand (SelectRestBetweenSets); }
		}

		void SelectRestBetweenSets()
		{
			if (!IsMultipleSets)
				return;
			
			var config = new NumberConfig {
				Title = Strings.RestBetween,
				Value = WorkoutItem.RestBetweenSets,

				OnAction = (res) => {
					if (res.Ok) {
						WorkoutItem.RestBetweenSets = res.Value;
						CustomWorkoutItemService.Update (WorkoutItem);
					}
				}
			};
			MuUserDialogs.Instance.Prompt(config);
		}

		public IMvxCommand SelectSetTypeCmd {
			get{ return new MvvmCross.Core.ViewModels.MvxCommand (SelectSetType); }
		}

		void SelectSetType()
		{
			var config = new ActionSheetConfig ();
			config.Title = Strings.SetType;
			// Each choice goes through the IsTimed setter, which saves the item.
			config.Add (Strings.Reps, () => {IsTimed = false;});
			config.Add (Strings.Time, () => {IsTimed = true;});

			UserDialogs.Instance.ActionSheet (config);
		}

		public IMvxCommand SelectSetLengthCmd {
			get{ return new MvvmCross.Core.ViewModels.MvxCommand (SelectSetLength); }
		}

		void SelectSetLength()
		{
			var config = new NumberConfig {
				Title = Strings.SetLength,
				Value = Duration,

				OnAction = (res) => {
					if (res.Ok) {
						// Duration writes Time or NbReps according to IsTimed and already calls
						// Update itself.
						Duration = res.Value;
						CustomWorkoutItemService.Update (WorkoutItem);
					}
				}
			};
			MuUserDialogs.Instance.Prompt(config);
		}

		/// <summary>
		/// Maps the item's exercise to its index in the shared list. IndexOf gives -1 when the
		/// exercise is not found, and the setter throws for an index outside the list.
		/// </summary>
		public int SelectedExercisePosition
		{
			get { return Exercises.IndexOf(SelectedExercise); }
			set { SelectedExercise = Exercises[value]; }
		}

		public IMvxCommand SelectTimeToChangeSidesCmd {
			get{ return new MvvmCross.Core.ViewModels.MvxCommand (SelectTimeToChangeSides); }
		}

		void SelectTimeToChangeSides()
		{
			// The prompt opens only when the selected exercise is one-sided.
			if (!IsOneSided)
				return;

			var config = new NumberConfig {
				Title = Strings.TimeToChangeSides,
				Value = WorkoutItem.TimeToChangeSides,

				OnAction = (res) => {
					if (res.Ok) {
						WorkoutItem.TimeToChangeSides = res.Value;
						CustomWorkoutItemService.Update (WorkoutItem);
					}
				}
			};
			MuUserDialogs.Instance.Prompt(config);
		}
		#endregion
	}
}
