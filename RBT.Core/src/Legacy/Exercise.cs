/*
 * Legacy SQLite row for an exercise; an empty ResName marks a user-made one, whose name is
 * UserName and whose image fields hold local file paths that the transfer reads.
 */
using SQLite;


namespace RBT.Core.Legacy
{
	public class Exercise : BaseEntity
	{
		public string ResName { get; set; }
		public int IntType { get; set; }
		public int IntPosition { get; set; }
		public bool NeedsAnkleStrap { get; set; }
		public float MinWeight { get; set; }
		public float MaxWeight { get; set; }
		public bool IsInChart { get; set; }
		public int Rating { get; set; }
		public string UserName { get; set; }
		public string SmallImageUrl { get; set; }
		public string BigImageUrl { get; set; }
		public bool IsOneSided { get; set; }

		public Exercise ()
		{
		}
	}
}
