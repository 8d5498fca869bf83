/*
 * The two unit systems; the legacy transfer keeps Imperial weights as they are and converts the
 * other system's.
 */
namespace RBT.Core
{
	public enum UnitSystem
	{
		Imperial,
		Metric
	}
}
