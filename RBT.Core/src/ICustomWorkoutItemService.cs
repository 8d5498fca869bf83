/*
 * Private collection service for custom workout items, with a lookup of items by a string Id.
 */
using Ralsavik.Core;
using System.Collections.Generic;

namespace RBT.Core
{
	public interface ICustomWorkoutItemService : IBasePrivateCollectionService<CustomWorkoutItem>
	{
		List<CustomWorkoutItem> GetItems (string Id);
	}
}
