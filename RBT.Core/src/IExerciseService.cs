/*
 * Private collection service for exercises, with an asynchronous Setup and two lookups by exercise
 * type, the second also taking door-anchor and ankle-strap flags.
 */
using System;
using Ralsavik.Core;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace RBT.Core
{
	public interface IExerciseService : IBasePrivateCollectionService<Exercise>
	{
		List<Exercise> GetAllExercisesForType (Exercise.ExerciseType Type);

		List<Exercise> GetExercisesForType (Exercise.ExerciseType Type, bool HasDoorAnchor, bool HasAnkleStrap);

		Task Setup ();
	}
}
