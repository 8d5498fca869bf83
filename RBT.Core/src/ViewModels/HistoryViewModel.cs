/*
 * Drives a calendar of completed workouts. The list comes from ICompletedWorkoutService, the index
 * CurrentWorkout picks one workout, and SelectedDate and CurrentMonth follow it. The three are
 * linked through their setters: setting CurrentWorkout moves SelectedDate and, if needed,
 * CurrentMonth, while setting SelectedDate searches for a workout on that date and moves
 * CurrentWorkout. Page swipes go through DoWorkoutPageSelected, which keeps the shown month while
 * the workout still falls in that month's grid. Model change messages reload the list and rebuild
 * the dates and the cached view models.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralsavik.Core;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;

namespace RBT.Core.ViewModels
{
    public class HistoryViewModel
        : BaseViewModel
    {
        private List<DateTime> _SelectableDates;
        private DateTime _SelectedDate = new DateTime();
        private DateTime _currentMonth = new DateTime();
        private int _CurrentWorkout = 0;

        private List<CompletedWorkout> _Workouts;
        private List<CompletedWorkoutViewModel> _WorkoutViewModels;

        public override string Title
        {
            get { return Strings.Calendar; }
        }

        private ICompletedWorkoutService CompletedWorkoutService { get; }

        /// <summary>
        /// Held only around the delete call.
        /// </summary>
        private readonly object Lock = new object();
        public HistoryViewModel()
        {
            CompletedWorkoutService = Mvx.Resolve<ICompletedWorkoutService>();
            _Workouts = CompletedWorkoutService.All;

            // Set on the field, not the property, so no setter side effects run before
            // SelectableDates and CurrentMonth are set; the property is assigned again below.
            if (Workouts.Count > 0)
                _CurrentWorkout = Workouts.Count - 1;

            // Only the last added date is compared, so a date is dropped only when it repeats the
            // previous workout's date: workouts on Mar 1, Mar 1 and Mar 3 give [Mar 1, Mar 3].
            List<DateTime> selectableDates = new List<DateTime>();
            foreach (CompletedWorkout workout in Workouts)
                if (selectableDates.Count == 0 || !selectableDates[selectableDates.Count - 1].IsSameDate(workout.Date))
                    selectableDates.Add(workout.Date);
            SelectableDates = selectableDates;

            if (selectableDates.Count > 0)
            {
                // CurrentMonth is set before CurrentWorkout, so the setter's month check already
                // finds the last workout's month.
                CurrentMonth = Workouts[Workouts.Count - 1].Date;
                CurrentWorkout = Workouts.Count - 1;
            }
            else
                CurrentMonth = DateTime.Now;

            SubscribeModel<CompletedWorkout>(OnCompletedWorkoutChanged);
            SubscribeModel<CompletedWorkoutItem>(OnCompletedWorkoutChanged);

            AddMenuItem(Strings.Delete, "ic_delete_white_24dp", DeleteWorkout, true);
        }

        public List<DateTime> SelectableDates
        {
            get { return _SelectableDates; }
            set
            {
                _SelectableDates = value;
                RaisePropertyChanged(() => SelectableDates);
            }
        }

        public DateTime SelectedDate
        {
            get { return _SelectedDate; }
            set
            {
                // Same-day values are ignored, so re-selecting a date never starts the search
                // below.
                if (value.IsSameDate(_SelectedDate))
                    return;

                _SelectedDate = value;
                RaisePropertyChanged(() => SelectedDate);

                if (Workouts == null || CurrentWorkout < 0 || CurrentWorkout >= Workouts.Count)
                    return;

                if (Workouts[CurrentWorkout].Date.IsSameDate(_SelectedDate))
                    return;


                // Walks one index at a time, forward when the current workout's date is before the
                // selected one and backward otherwise, and stops at the first workout on that
                // date. Example: at index 3 dated Mar 5, selecting Mar 8 checks 4, 5 and on; if
                // none matches, CurrentWorkout is unchanged.
                var step = Workouts[CurrentWorkout].Date.IsSmallerDate(_SelectedDate) ? 1 : -1;
                var index = CurrentWorkout + step;
                while (index < Workouts.Count && index >= 0)
                {
                    if (Workouts[index].Date.IsSameDate(_SelectedDate))
                    {
                        // Re-enters the CurrentWorkout setter, which sets SelectedDate to the same
                        // day and so returns at the same-date check.
                        CurrentWorkout = index;
                        break;
                    }
                    index = index + step;
                }
            }
        }

        /// <summary>
        /// Runs on CompletedWorkout or CompletedWorkoutItem change messages. It reloads the list
        /// and clears the cached view models so the next read rebuilds them. It then recomputes the
        /// dates the same way as the constructor.
        /// </summary>
        void OnCompletedWorkoutChanged()
        {
            _Workouts = CompletedWorkoutService.All;
            _WorkoutViewModels = null;
            List<DateTime> selectableDates = new List<DateTime>();
            foreach (CompletedWorkout workout in Workouts)
                if (selectableDates.Count == 0 || !selectableDates[selectableDates.Count - 1].IsSameDate(workout.Date))
                    selectableDates.Add(workout.Date);
            RaisePropertyChanged(() => Workouts);
            RaisePropertyChanged(() => WorkoutViewModels);
            SelectableDates = selectableDates;
            // If the index now lies past the end, it is moved back by one; at 0 it is left as is,
            // and the setter then returns early on an empty list.
            if (CurrentWorkout >= Workouts.Count && CurrentWorkout != 0)
                CurrentWorkout--;

            // The self-assignment re-runs the setter so SelectedDate and CurrentMonth follow the
            // workout now at that index.
            CurrentWorkout = CurrentWorkout;
        }
       
        public DateTime CurrentMonth
        {
            get
            {
                return _currentMonth;
            }
            set
            {
                // Values in the same month are dropped, so the stored day stays whichever one
                // first set the month, and a change is raised only when the month differs.
                if (_currentMonth.IsSameMonth(value))
                    return;
                _currentMonth = value;

                RaisePropertyChanged(() => CurrentMonth);
            }
        }

        public int CurrentWorkout
        {
            get { return _CurrentWorkout; }
            set
            {
                _CurrentWorkout = value;
                RaisePropertyChanged(() => CurrentWorkout);
                // The index is stored and announced even on an empty list; only the date syncing
                // needs a workout to index.
                if (Workouts.Count == 0)
                    return;

                SelectedDate = Workouts[_CurrentWorkout].Date;
                if (!Workouts[CurrentWorkout].Date.IsSameMonth(CurrentMonth))
                    CurrentMonth = Workouts[CurrentWorkout].Date;
            }
        }

        public List<CompletedWorkout> Workouts => _Workouts;

        /// <summary>
        /// Built on first read and cached until OnCompletedWorkoutChanged resets the field to null.
        /// </summary>
        public List<CompletedWorkoutViewModel> WorkoutViewModels => _WorkoutViewModels ?? (_WorkoutViewModels = Workouts.Select(w => new CompletedWorkoutViewModel(w)).ToList());

        public IMvxCommand WorkoutPageSelected
        {
            // A new command object is created on each read.
            get { return new MvxCommand<int>(DoWorkoutPageSelected); }

        }

        void DoWorkoutPageSelected(int page)
        {
            // The month shown before the page changed, as the setter below moves CurrentMonth.
            DateTime shownMonth = CurrentMonth;
            CurrentWorkout = page;

            while (!Workouts[CurrentWorkout].Date.IsSameMonth(shownMonth))
            {
                var firstOfMonth = new DateTime(shownMonth.Year, shownMonth.Month, 1);
                var lastOfMonth = firstOfMonth.AddDays(DateTime.DaysInMonth(firstOfMonth.Year, firstOfMonth.Month) - 1);

                // The month grid runs from the Sunday on or before the 1st (DayOfWeek counts
                // Sunday as 0) to the Saturday on or after the last day. The month steps back or
                // forward one per pass only while the workout lies outside that grid. For example,
                // with March shown and its 1st on a Wednesday, the grid starts Feb 26, so a
                // workout on Feb 28 keeps March.
                if (Workouts[page].Date.IsSmallerDate(firstOfMonth.AddDays((int)firstOfMonth.DayOfWeek * -1)))
                    shownMonth = shownMonth.AddMonths(-1);
                else if (lastOfMonth.AddDays(6 - (int)lastOfMonth.DayOfWeek).IsSmallerDate(Workouts[page].Date))
                    shownMonth = shownMonth.AddMonths(1);
                else
                    break;
            }

            // Overrides the month the CurrentWorkout setter chose, so a workout visible in the
            // spillover days does not flip the calendar.
            CurrentMonth = shownMonth;
        }

        public IMvxCommand DeleteWorkout
        {
            get { return new MvxCommand(DoDeleteWorkout); }
        }

        void DoDeleteWorkout()
        {
            // Out-of-range indexes, including any index on an empty list, do nothing.
            if (CurrentWorkout < 0 || CurrentWorkout >= Workouts.Count)
                return;

            lock (Lock)
                CompletedWorkoutService.Delete(Workouts[_CurrentWorkout], true);
        }
    }
}
