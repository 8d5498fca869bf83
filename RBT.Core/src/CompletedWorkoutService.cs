/*
 * Stores a user's completed workouts in date order, with an Id lookup dictionary rebuilt after
 * each load. Adding a workout inserts it first, so that its new Id can be stamped onto its items.
 * The items are then saved through the item service, and the list is reloaded. Deleting a workout
 * removes its items first.
 */
using Ralsavik.Core;
using MvvmCross.Platform;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace RBT.Core
{
    public class CompletedWorkoutService : BasePrivateCollectionService<CompletedWorkout>, ICompletedWorkoutService
    {
        Dictionary<string, CompletedWorkout> WorkoutsDict;

        ICompletedWorkoutItemService ItemService { get; set; }

        public CompletedWorkoutService()
        {
            ItemService = Mvx.Resolve<ICompletedWorkoutItemService>();
        }

        public override void OnPostLoad()
        {
            WorkoutsDict = All.ToDictionary(w => w.Id);
        }

        protected override List<CompletedWorkout> Sort(List<CompletedWorkout> models)
        {
            return models.OrderBy(w => w.Date).ToList();
        }

        public async Task Add(CompletedWorkout workout, List<CompletedWorkoutItem> items)
        {
            // Cleared so the insert assigns a fresh Id, which the items below then reference.
            workout.Id = null;
            await Table.InsertForUserAsync(workout, UserService.UserId);

            foreach (var item in items)
            {
                item.Id = null;
                item.CompletedWorkoutId = workout.Id;
            }

            await ItemService.Add(items, true);

            await Reload(false, true);
        }

        public override CompletedWorkout Get(string Id)
        {
            // An unknown Id throws KeyNotFoundException rather than returning null.
            return WorkoutsDict[Id];
        }

        public override async Task OnPreDelete(CompletedWorkout item)
        {
            await ItemService.Delete(item.WorkoutItems, true);
        }
    }
}
