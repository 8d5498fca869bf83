/*
 * Holds one finished workout's date, duration in seconds, calories and display name, built from an
 * IWorkout when it ends. Its items come from ICompletedWorkoutItemService by matching Id, and a
 * fresh query runs on each read. Other completed workouts on the same calendar day come from
 * ICompletedWorkoutService, sorted by time and cached. CurrentPosition and TotalPosition use that
 * cached list to show which entry of the day this is.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using Ralsavik.Core;
using RBT.Core.ViewModels;

namespace RBT.Core
{
    public class CompletedWorkout : BasePrivateModel
    {
        private List<CompletedWorkout> _workoutsForDate;

        public DateTime Date { get; set; }
        public int Time { get; set; }
        public int Calories { get; set; }
        public string Name { get; set; }

        public CompletedWorkout()
        {
        }

        public CompletedWorkout(IWorkout workout, int calories, int time)
        {
            // Taken at construction, so it is both the calendar day used to find sibling workouts
            // and the exact timestamp used to locate this entry among them.
            Date = DateTime.Now;
            Calories = calories;
            Time = time;

            // Only a CustomWorkout has its own name; any other IWorkout gets the localized
            // quick-workout label.
            var custom = workout as CustomWorkout;
            if (custom != null)
                Name = custom.Name;
            else
                Name = Strings.QuickWorkout;
        }

        private List<CompletedWorkout> WorkoutsForDate
        {
            get
            {
                // Loaded once per instance; later saved workouts on the same date are not seen by
                // this object.
                return _workoutsForDate ??
                       (_workoutsForDate =
                           Mvx.GetSingleton<ICompletedWorkoutService>()
                               .All.Where(workout => workout.Date.IsSameDate(Date))
                               .OrderBy(workout => workout.Date)
                               .ToList());
            }
        }

        public string TimeText
        {
            // Time is in seconds; 125 gives "2:05".
            get { return Time/60 + ":" + (Time%60).ToString("00"); }
        }

        public List<CompletedWorkoutItem> WorkoutItems
        {
            get
            {
                // Unlike WorkoutsForDate, this list is not cached, so it reflects items stored
                // after this object was created.
                return Mvx.GetSingleton<ICompletedWorkoutItemService>()
                    .All.Where(item => item.CompletedWorkoutId == Id)
                    .OrderBy(item => item.Position)
                    .ToList();
            }
        }

        public bool HasMultipleWorkoutsForDate
        {
            get { return WorkoutsForDate.Count > 1; }
        }

        public int CurrentPosition
        {
            get
            {
                // Example: with workouts at 8:00, 12:00 and 18:00, the 12:00 entry is at index 1,
                // so it returns 2 of a TotalPosition of 3.
                for (var i = 0; i < WorkoutsForDate.Count; i++)
                {
                    // Matches on exact timestamp, so this entry's own index is found; falls back
                    // to 1 if absent.
                    if (WorkoutsForDate[i].Date == Date)
                    {
                        return i + 1;
                    }
                }
                return 1;
            }
        }

        public int TotalPosition
        {
            get { return WorkoutsForDate.Count; }
        }

        /// <summary>
        /// Indexer lets views look up localized strings by resource key.
        /// </summary>
        public string this[string index]
        {
            get { return Strings.ResourceManager.GetString(index); }
        }
    }
}
