/*
 * Manages the signed-in user's private collection of exercises. It sorts the collection by type
 * and then by name, and filters it by type and by the equipment the user has. Before an exercise
 * is deleted, it deletes the custom workout items that reference that exercise. Setup pulls shared
 * rows into the local table, copies each one under the current user, and then reloads. The
 * constructor resolves ICustomWorkoutItemService through Mvx, so that service must be registered
 * before this one is built.
 */
namespace RBT.Core
{
    using Acr.UserDialogs;
    using Microsoft.WindowsAzure.MobileServices;
    using MvvmCross.Platform;
    using Ralsavik.Core;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;

    public class ExerciseService : BasePrivateCollectionService<Exercise>, IExerciseService
    {
        private ICustomWorkoutItemService CustomWorkoutItemService { get; }

        public ExerciseService()
            : base()
        {
            this.CustomWorkoutItemService = Mvx.Resolve<ICustomWorkoutItemService>();
        }

        /// <summary>
        /// Sorts by IntType descending, then by Name ascending. For example, (1,"Row"), (2,"Curl"),
        /// (2,"Abs") becomes (2,"Abs"), (2,"Curl"), (1,"Row").
        /// </summary>
        protected override List<Exercise> Sort(List<Exercise> models)
        {
            return models.OrderByDescending(e => e.IntType).ThenBy(e => e.Name).ToList();
        }

        public async override Task OnPreDelete(Exercise item)
        {
            // Where is deferred, so the matching items are only worked out when Delete enumerates
            // them, before this exercise is removed.
            var matching = this.CustomWorkoutItemService.All.Where(w => w.ExerciseId == item.Id);
            await this.CustomWorkoutItemService.Delete(matching, false);
        }

        public List<Exercise> GetAllExercisesForType(Exercise.ExerciseType Type)
        {
            var exercises = this.All;

            // All can be null; in that case the method returns an empty list, so callers can
            // enumerate the result without a null check.
            if (exercises != null)
            {
                exercises = exercises.Where(e => e.IntType == (int)Type)
                     .OrderBy(e => e.Name).ToList();
            }

            return exercises ?? new List<Exercise>();
        }

        /// <summary>
        /// Unlike GetAllExercisesForType, this applies no extra ordering, so the results keep the
        /// order of All.
        /// </summary>
        public List<Exercise> GetExercisesForType(Exercise.ExerciseType Type, bool HasDoorAnchor, bool HasAnkleStrap)
        {
            var exercises = this.All;

            if (exercises != null)
            {
                // Without a door anchor, only positions LowOrFeet and Feet qualify; without an ankle
                // strap, exercises needing one are dropped. A rating of 0 or less always excludes an
                // exercise.
                exercises = exercises.Where(e =>
                    e.Rating > 0 &&
                    e.IntType == (int)Type &&
                    ((HasDoorAnchor || (e.IntPosition == (int)Exercise.PositionType.Feet || e.IntPosition == (int)Exercise.PositionType.LowOrFeet)) && (HasAnkleStrap || !e.NeedsAnkleStrap)))
                    .ToList();
            }

            return exercises ?? new List<Exercise>();
        }

        public async Task Setup()
        {
            var query = Table.CreateQuery();
            query.Parameters.Add("userId", "1");
            await Table.PullAsync("publicExercises", query);
            var userExercises = await Table.Where(s => s.UserId == "1").ToListAsync();
            foreach (var e in userExercises)
            {
                // The Id is cleared on the copy so that each insert makes a new row instead of
                // reusing the pulled row's Id.
                var newEx = e.ShallowCopy();
                newEx.Id = null;
                await Table.InsertForUserAsync(newEx, UserService.UserId);
            }
            // Reloads only after every copy has been inserted, so the collection includes them
            // all.
            await Reload(false, true);
        }
    }
}
