/*
 * Describes a band by a float weight range and a color kept as an int, on top of the shared
 * BaseEntity fields.
 */
namespace RBT.Core.Legacy
{
	public class Band: BaseEntity
	{
		#region Properties
		public float MinWeight { get; set; }
		public float MaxWeight { get; set; }
		public int IntColor { get; set; }
		#endregion

		public Band()
		{
		}
	}
}
