/*
 * Private collection service for custom workouts that also holds a settable DeletingWorkoutId.
 */
using Ralsavik.Core;

namespace RBT.Core
{
	public interface ICustomWorkoutService : IBasePrivateCollectionService<CustomWorkout>
	{
		string DeletingWorkoutId { get; set; }
	}
}
