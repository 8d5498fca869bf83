/*
 * Compares DateTime values by calendar day or month, ignoring the time of day, using year, month
 * and day-of-year checks.
 */
using System;

namespace RBT.Core.ViewModels
{
    public static class DateTimeExtensions
    {
		public static bool IsSameDate(this DateTime date1, DateTime date)
		{
            return date1.DayOfYear == date.DayOfYear && date1.Year == date.Year;
		}

		public static bool IsSameMonth(this DateTime date1, DateTime date)
		{
			return date1.Month == date.Month && date1.Year == date.Year;
		}

		public static bool IsSmallerDate(this DateTime date1, DateTime date)
		{
			// The year decides first, then the day within the year, so day 365 of one year comes
			// before day 1 of the next.
			if (date1.Year == date.Year)
				return date1.DayOfYear < date.DayOfYear;
			return date1.Year < date.Year;
		}
    }
}
