/*
 * Private collection service for bands, with an asynchronous Setup step; the legacy transfer adds
 * bands through it.
 */
using Ralsavik.Core;
using System.Threading.Tasks;

namespace RBT.Core
{
	public interface IBandService : IBasePrivateCollectionService<Band>
	{
		Task Setup ();
	}
}
