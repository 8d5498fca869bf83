/*
 * Wraps one CompletedWorkout for binding. Every property reads straight through to the wrapped
 * workout when it is read. Nothing is copied, and the class raises no change notification of its
 * own.
 */
using System;
using System.Collections.Generic;
using Ralsavik.Core;

namespace RBT.Core.ViewModels
{
    public class CompletedWorkoutViewModel : BaseViewModel
    {
        private readonly CompletedWorkout _workout;

        public CompletedWorkoutViewModel(CompletedWorkout workout)
        {
            _workout = workout;
        }

        public DateTime Date => _workout.Date;
        public int Time => _workout.Time;
        public string TimeText => _workout.TimeText;
        public int Calories => _workout.Calories;
        public string Name => _workout.Name;

        public List<CompletedWorkoutItem> WorkoutItems => _workout.WorkoutItems;

        public bool HasMultipleWorkoutsForDate => _workout.HasMultipleWorkoutsForDate;
        public int CurrentPosition => _workout.CurrentPosition;
        public int TotalPosition => _workout.TotalPosition;
    }
}
