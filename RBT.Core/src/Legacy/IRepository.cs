/*
 * Contract for moving legacy data to the new services, reporting success as a bool.
 */
using System.Threading.Tasks;

namespace RBT.Core.Legacy
{
	public interface IRepository
	{
		Task<bool> TransferData ();
	}
}
