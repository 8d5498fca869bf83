/*
 * Contract for a running workout: its rest and transition timings, the current item and a step to
 * the next one by total time, progress and calories from elapsed time and sets done, its exercises
 * and items, and saving to and reloading from an MvvmCross bundle.
 */
using System.Collections.Generic;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;

namespace RBT.Core
{
	public interface IWorkout
	{
		int DefaultRestTime { get; set; }

		int AddTimeChangingBands { get; set; }

		int AddTimeChangingPosition { get; set; }

		int TimeToChangeSides { get; set; }

		WorkoutItem CurrentWorkoutItem { get; }

		void NextWorkoutItem(double TotalTime);

		void Reset();

		int GetProgress(double TotalTime, int SetDone);

		List<Exercise> GetExercises();

		List<WorkoutItem> GetItems();

		int GetCaloriesBurned(double CurTime, int SetDone);

		void SaveStateToBundle(IMvxBundle bundle);

		void ReloadFromBundle(IMvxBundle state);

	}
}
