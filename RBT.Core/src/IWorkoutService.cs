/*
 * Holds the shared state of a workout session, namely the current, custom and quick workouts,
 * count, total time, pause, rest and side-change flags, selected exercise and current set, plus
 * PrepareWorkout returning a bool and bundle save and reload.
 */
using MvvmCross.Core.ViewModels;

namespace RBT.Core
{
	public interface IWorkoutService
	{
		IWorkout CurrentWorkout { get; set; }

		CustomWorkout CustomWorkout { get; }

		QuickWorkout QuickWorkout { get; }

		int Count { get; set; }

		double TotalTime { get; set; }

		bool IsPaused { get; set; }

		bool WorkoutStarted { get; set; }

		bool IsRest { get; set; }

		bool FirstSideDone { get; set; }

		bool IsChangingSides { get; set; }

		int SelectedExercise { get; set; }

		int CurrentSet { get; set; }

		bool PrepareWorkout ();

		void SaveStateToBundle (IMvxBundle bundle);

		void ReloadFromBundle (IMvxBundle state);
	}
}
