/*
 * Wraps one exercise type as an enumerable group. Each access fetches the group's exercises from
 * IExerciseService and its localized name from resources. AllGroups builds one group per type on
 * its first call and returns that same static list afterwards.
 */
using System.Collections.Generic;
using MvvmCross.Platform;

namespace RBT.Core
{
    public class ExerciseGroup : IEnumerable<Exercise>
    {
        private Exercise.ExerciseType _type;

        public ExerciseGroup(Exercise.ExerciseType type)
        {
            _type = type;
        }

        public List<Exercise> Exercises
        {
            get
            {
                return Mvx.GetSingleton<IExerciseService>().GetAllExercisesForType(_type);
            }
        }

        public string Name
        {
            get
            {
                // The enum value indexes ExerciseTypeResName to find the resource key.
                return Strings.ResourceManager.GetString(Exercise.ExerciseTypeResName[(int) _type]);
            }
        }

        private static List<ExerciseGroup> groups;

        public static List<ExerciseGroup> AllGroups()
        {
            if (groups != null)
            {
                return groups;
            }

            // The list is built once and cached for the process; groups are added from Shoulders
            // down to Legs, so the UI order is the reverse of the enum order.
            groups = new List<ExerciseGroup>();
            // Covers every type whose value lies between Legs and Shoulders. If Legs were
            // numerically above Shoulders, the list would be empty.
            for (var type = (int)Exercise.ExerciseType.Shoulders; type >= (int)Exercise.ExerciseType.Legs; type--)
            {
                groups.Add(new ExerciseGroup((Exercise.ExerciseType) type));
            }
            return groups;
        }

        public IEnumerator<Exercise> GetEnumerator()
        {
            // Returns null instead of an empty enumerator when the service gives no list.
            return Exercises?.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
