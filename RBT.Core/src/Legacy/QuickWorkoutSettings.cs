/*
 * Holds the options of a quick workout: a total time, whether sets are timed or counted, and one
 * switch for each muscle group.
 */
namespace RBT.Core.Legacy
{
	public class QuickWorkoutSettings
	{
		#region Properties
		public int WorkoutTime { get; set; }
		public bool IsTimed { get; set; }
		public int Time { get; set; }
		public int NbReps { get; set; }

		public bool Legs { get; set; }
		public bool Core { get; set; }
		public bool Back { get; set; }
		public bool Chest { get; set; }
		public bool Arms { get; set; }
		public bool Shoulders { get; set; }
		#endregion

		/// <summary>
		/// Every muscle group starts switched on, with 30 for the workout time and set time, and 15
		/// reps.
		/// </summary>
		public QuickWorkoutSettings()
		{
			WorkoutTime = 30;

			IsTimed = true;
			Time = 30;
			NbReps = 15;

			Legs = true;
			Core = true;
			Back = true;
			Chest = true;
			Arms = true;
			Shoulders = true;
		}
	}
}
