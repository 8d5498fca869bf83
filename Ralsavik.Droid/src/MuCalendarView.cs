/*
 * A calendar widget built entirely in code. The constructor adds a title, two month buttons and a
 * container for day buttons. Refresh rebuilds every day button from _currentMonth, _selectedDate
 * and _selectableDates whenever one of them changes through its property. The month buttons go
 * through CurrentMonth, which raises CurrentMonthChanged only on a real change. A day tap sets
 * SelectedDate and then raises SelectedDateChanged. Setting SelectedDate or SelectableDates from
 * code raises no event.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Util;
using Android.Widget;

namespace Ralsavik
{
    /// <summary>
    /// Month calendar: a title, previous and next month buttons and one button per day; only the
    /// selectable dates can be picked, and the selected one is shown in brackets.
    /// </summary>
    [Android.Runtime.Register("ralsavik.MuCalendarView")]
    public class MuCalendarView : LinearLayout
    {
        readonly TextView _title;
        readonly LinearLayout _days;
        /// <summary>
        /// This is always the first of a month at midnight, and the CurrentMonth setter keeps that
        /// rule.
        /// </summary>
        DateTime _currentMonth = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
        DateTime _selectedDate;
        List<DateTime> _selectableDates = new List<DateTime>();

        public event EventHandler CurrentMonthChanged;
        public event EventHandler SelectedDateChanged;

        public MuCalendarView(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
            _title = new TextView(context);
            var previous = new Button(context) { Text = "<" };
            var next = new Button(context) { Text = ">" };
            // These go through the property, so a month change refreshes the view and raises the
            // event.
            previous.Click += (s, e) => CurrentMonth = _currentMonth.AddMonths(-1);
            next.Click += (s, e) => CurrentMonth = _currentMonth.AddMonths(1);
            _days = new LinearLayout(context);
            AddView(_title);
            AddView(previous);
            AddView(next);
            AddView(_days);
            // The first build runs before any dates are selectable, so every day starts disabled.
            Refresh();
        }

        public bool ShowTitle
        {
            get { return _title.Visibility == Android.Views.ViewStates.Visible; }
            set { _title.Visibility = value ? Android.Views.ViewStates.Visible : Android.Views.ViewStates.Gone; }
        }

        public DateTime CurrentMonth
        {
            get { return _currentMonth; }
            set
            {
                // The value is normalised to the first of its month. 15 March and 31 March both
                // give 1 March, so another day of the shown month changes nothing.
                var month = new DateTime(value.Year, value.Month, 1);
                if (month == _currentMonth)
                    return;
                _currentMonth = month;
                Refresh();
                CurrentMonthChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public DateTime SelectedDate
        {
            get { return _selectedDate; }
            set
            {
                // The time is dropped so the value compares equal to a day button's midnight date.
                _selectedDate = value.Date;
                Refresh();
            }
        }

        public List<DateTime> SelectableDates
        {
            get { return _selectableDates; }
            set
            {
                // A null value becomes an empty list, so Refresh can always call Any. The list is
                // kept by reference, so later edits to it show only at the next Refresh.
                _selectableDates = value ?? new List<DateTime>();
                Refresh();
            }
        }

        void Refresh()
        {
            // "y" is .NET's year-month pattern for the current culture.
            _title.Text = _currentMonth.ToString("y");
            _days.RemoveAllViews();
            // The loop runs from the 1st while the month stays the same, giving 28 to 31 buttons.
            for (var day = _currentMonth; day.Month == _currentMonth.Month; day = day.AddDays(1))
            {
                // The date is copied so each click handler keeps its own day instead of the loop
                // variable's final value.
                var date = day;
                var button = new Button(Context)
                {
                    Text = date == _selectedDate ? "[" + date.Day + "]" : date.Day.ToString(),
                    Enabled = _selectableDates.Any(d => d.Date == date)
                };
                button.Click += (s, e) =>
                {
                    // The date is set through the property, so the brackets move before listeners
                    // hear of the change.
                    SelectedDate = date;
                    SelectedDateChanged?.Invoke(this, EventArgs.Empty);
                };
                _days.AddView(button);
            }
        }
    }
}
