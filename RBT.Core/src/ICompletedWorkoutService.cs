/*
 * Private collection service for completed workouts, with an extra Add that takes a workout
 * together with its list of items.
 */
using Ralsavik.Core;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace RBT.Core
{
	public interface ICompletedWorkoutService : IBasePrivateCollectionService<CompletedWorkout>
	{
		Task Add (CompletedWorkout workout, List<CompletedWorkoutItem> items);
	}
}
