/*
 * Records one performed exercise of a completed workout. It copies sets, reps, time and the band
 * weight range from a WorkoutItem. Its band combination, parent workout and exercise are looked up
 * through singleton services on first access and then cached.
 */
using Ralsavik.Core;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using MvvmCross.Platform.Plugins;
using Newtonsoft.Json;
using Microsoft.WindowsAzure.Storage.Table;

namespace RBT.Core
{
	public class CompletedWorkoutItem:BasePrivateModel
	{
		public string CompletedWorkoutId {get;set;}
		public int Position {get;set;}
		public float MinWeight {get;set;}
		public float MaxWeight {get;set;}
		public int Time {get;set;}
		public int NbSets {get;set;}
		public int NbReps {get;set;}
		public string ExerciseId {get;set;}
		public bool IsTimed {get;set;}

		public CompletedWorkoutItem()
		{
		}

		/// <summary>
		/// Copies the bounds from the exercise's current BandCombination, so the record keeps the
		/// weights used at that time.
		/// </summary>
		public CompletedWorkoutItem(WorkoutItem item)
		{
			IsTimed = item.IsTimed;
			Time = item.Time;
			NbSets = item.NbSets;
			NbReps = item.NbReps;
			ExerciseId = item.ExerciseId;
			MinWeight = item.Exercise.BandCombination.MinWeight;
			MaxWeight = item.Exercise.BandCombination.MaxWeight;
		}

		private BandCombination _BandCombination;

		public string Text
		{
			get
			{
				return Mvx.GetSingleton<IUserService>().BandWeightStr(MinWeight,MaxWeight);
			}
		}

		public string RepText
		{
			get
			{
				if (IsTimed)
				{
					// Time is in seconds: 3 sets of 95 gives "3x1:35", and a single set drops the
					// prefix, giving "1:35".
					return (NbSets > 1 ? NbSets + "x" : "") + Time / 60 + ":" + (Time % 60).ToString("00");
				}
				else
				{
					return NbSets + "x" + NbReps;
				}
			}
		}

		public BandCombination BandCombination 
		{
			get
			{
				return _BandCombination ?? (_BandCombination = Mvx.GetSingleton<IBandComboService>().GetBandCombination(MinWeight,MaxWeight));
			}
		}

		private CompletedWorkout _Workout;
		public CompletedWorkout Workout
		{
			get
			{
				return _Workout ?? (_Workout = Mvx.GetSingleton<ICompletedWorkoutService>().Get(CompletedWorkoutId));
			}
		}

		private Exercise _Exercise;
		[IgnoreProperty]
		[JsonIgnore]
		public Exercise Exercise 
		{
			get
			{
				return _Exercise ?? (_Exercise = Mvx.GetSingleton<IExerciseService>().Get(ExerciseId));
			}
			set
			{
				// Clearing the cache makes the next get look the exercise up again by the new Id.
				ExerciseId = value.Id;
				_Exercise = null;
			}
		}
	}
}
