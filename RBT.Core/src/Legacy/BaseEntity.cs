/*
 * Base for the legacy SQLite row classes, giving each an auto-incremented integer primary key that
 * starts at -1.
 */
using SQLite;


namespace RBT.Core.Legacy
{
	public class BaseEntity
	{
		[PrimaryKey, AutoIncrement]
		public int Id { get; set; }

		public BaseEntity ()
		{
			Id = -1;
		}
	}
}
