/*
 * Stores custom workouts and keeps their child workout items in step. An update first updates the
 * items, then the workout row, then re-sorts the items by Position and reloads. Before a workout
 * is deleted, its items are deleted while DeletingWorkoutId holds the workout's Id.
 */
using System;
using System.Threading.Tasks;
using Microsoft.WindowsAzure.MobileServices;
using Ralsavik.Core;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;

namespace RBT.Core
{
    public class CustomWorkoutService : BasePrivateCollectionService<CustomWorkout>, ICustomWorkoutService
    {
        private ICustomWorkoutItemService CustomWorkoutItemService { get; }

        public CustomWorkoutService()
            : base()
        {
            CustomWorkoutItemService = Mvx.Resolve<ICustomWorkoutItemService>();
        }

        public override async Task Update(CustomWorkout item, bool push = true)
        {
            // The items are written before the workout row itself.
            await CustomWorkoutItemService.Update(item.WorkoutItems, true);
            await Table.UpdateAsync(item);
            // Ascending by Position, so the in-memory order matches positions after the save.
            item.WorkoutItems.Sort((cw1, cw2) => cw1.Position - cw2.Position);
            await Reload(false, push);
        }

        public string DeletingWorkoutId { get; set; }

        public override async Task OnPreDelete(CustomWorkout item)
        {
            // Holds the workout's Id only while its items are being deleted; it is set back to an
            // empty string afterwards.
            DeletingWorkoutId = item.Id;
            await CustomWorkoutItemService.Delete(item.WorkoutItems, false);
            DeletingWorkoutId = "";
        }
    }
}
