/*
 * Declares an entity for one exercise entry of a custom workout and a settings class with defaults
 * for new entries. The entity keeps its place in the workout, the workout and exercise ids,
 * whether its sets are timed or counted, set counts, and the rest and changeover times.
 */
namespace RBT.Core.Legacy
{
	public sealed class CustomWorkoutItem: BaseEntity
	{
		#region Properties
		public int Position { get; set; } 
		public int WorkoutId { get; set; }

		public bool UseWorkoutSettings { get; set; }

		//Exercise
		public bool IsTimed { get; set; }
		public int Time { get; set; }
		public int NbSets { get; set; }
		public int NbReps { get; set; }

		public int DefaultRestTime { get; set; }
		public int AddTimeChangingBands { get; set; }
		public int AddTimeChangingPosition { get; set; }
		public int TimeToChangeSides { get; set; }
		public int RestBetweenSets { get; set; }

		public int ExerciseId { get; set; }
		#endregion

		public CustomWorkoutItem()
		{
		}
	}

	public class CustomWorkoutItemSettings
	{
		/// <summary>
		/// Same name that SettingsService passes to CreateSettings when it creates this class.
		/// </summary>
		protected static string _filename = "CustomWorkoutItemSetting.txt";

		public bool IsTimed { get; set; }
		public int NbSets { get; set; }
		public int Time { get; set; }
		public int NbReps { get; set; }
		public int RestBetweenSets { get; set; }

		/// <summary>
		/// Defaults are one timed set of 30 with 30 of rest. NbReps is still set to 15 so that a
		/// switch to counted sets has a value.
		/// </summary>
		public CustomWorkoutItemSettings()
		{
			IsTimed = true;
			NbSets = 1;
			Time = 30;
			NbReps = 15;
			RestBetweenSets = 30;
		}
	}
}
