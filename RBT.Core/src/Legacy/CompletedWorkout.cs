/*
 * Legacy SQLite row for one finished workout: its date, time, calories and name.
 */
using System;
using SQLite;


namespace RBT.Core.Legacy
{
	public class CompletedWorkout : BaseEntity
	{
		public DateTime Date { get; set; }
		public int Time { get; set; }
		public int Calories { get; set; }
		public string Name { get; set; }

		public CompletedWorkout ()
		{
		}
	}
}
