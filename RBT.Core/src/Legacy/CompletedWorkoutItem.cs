/*
 * Legacy SQLite row for one exercise within a finished workout, tied to it by CompletedWorkoutId
 * and to the exercise by ExerciseId; the transfer converts its weights.
 */
using SQLite;


namespace RBT.Core.Legacy
{
	public class CompletedWorkoutItem : BaseEntity
	{
		public int CompletedWorkoutId { get; set; }
		public int Position { get; set; }
		public float MinWeight { get; set; }
		public float MaxWeight { get; set; }
		public int Time { get; set; }
		public int NbSets { get; set; }
		public int NbReps { get; set; }
		public int ExerciseId { get; set; }
		public bool IsTimed { get; set; }

		public CompletedWorkoutItem ()
		{
		}
	}
}
