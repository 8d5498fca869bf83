/*
 * Lists all exercises for picking one. The list reloads when exercises change, and the chosen row
 * is shared as an index through WorkoutService for AddCustomItemViewModel to read.
 */
using RBT.Core;
using Ralsavik.Core;
using MvvmCross.Core.ViewModels;
using System.Collections.Generic;
using MvvmCross.Platform;

namespace RBT.Core.ViewModels
{
	public class SelectExerciseViewModel: BaseViewModel
	{
		#region Properties
		public override string Title { get { return Strings.SelectExercise;  } }

		IExerciseService ExerciseService { get; }
		IWorkoutService WorkoutService { get; }

		List<Exercise> _exercises;
		#endregion

		#region Constructors
		public SelectExerciseViewModel ()
		{
			ExerciseService = Mvx.Resolve<IExerciseService> ();
			WorkoutService = Mvx.Resolve<IWorkoutService> ();
			Exercises = ExerciseService.All;
			SubscribeModel<Exercise> (OnExerciseChanged);
		}

		//When an exercise is updated, reload the list
		void OnExerciseChanged()
		{
			// Reassigning through the property raises its change event so the bound list
			// refreshes.
			Exercises = ExerciseService.All;
		}
		#endregion

		#region Exercise
		public List<Exercise> Exercises {
			get { return _exercises; }
			set { 
				_exercises = value;
				RaisePropertyChanged (() => Exercises);
			}
		}

		public int SelectedExercise {
			get { return WorkoutService.SelectedExercise; }
			set {
				// Every set publishes the message, even when the index is unchanged.
				// AddCustomItemViewModel answers it by reading the index back from WorkoutService.
				WorkoutService.SelectedExercise = value;
				Messenger.Publish (new SelectedExerciseChangedMsg ());
			}
		}
		
		public void DoClose()
		{
			Close (this);
		}
		#endregion
	}
}
