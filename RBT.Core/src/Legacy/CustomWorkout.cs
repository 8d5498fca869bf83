/*
 * Legacy SQLite row holding a user-defined workout's name and its rest and transition timings.
 */
namespace RBT.Core.Legacy
{
	public class CustomWorkout : BaseEntity
	{
		public string Name { get; set; }
		public int DefaultRestTime { get; set; }
		public int AddTimeChangingBands { get; set; }
		public int AddTimeChangingPosition { get; set; }
		public int TimeToChangeSides { get; set; }

		public CustomWorkout ()
		{
		}
	}
}
