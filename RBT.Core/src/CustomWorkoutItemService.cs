/*
 * Collection service for custom workout items that lists a workout's items by position and
 * renumbers the rest before one is deleted.
 */
using System;
using System.Linq;
using Microsoft.WindowsAzure.MobileServices.Sync;
using Ralsavik.Core;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using Newtonsoft.Json.Linq;
using System.Threading.Tasks;
using System.Collections.Generic;

namespace RBT.Core
{
	public class CustomWorkoutItemService : BasePrivateCollectionService<CustomWorkoutItem>,ICustomWorkoutItemService
	{
		public List<CustomWorkoutItem> GetItems(string Id)
		{
			return Items?.Where(e => e.WorkoutId == Id).OrderBy(e => e.Position).ToList() ?? new List<CustomWorkoutItem>();
		}

		public override async Task OnPreDelete(CustomWorkoutItem item)
		{
			// When the whole workout is being deleted, its items are not renumbered.
			if (item.CustomWorkout.Id == Mvx.Resolve<ICustomWorkoutService>().DeletingWorkoutId)
				return;
			var workout = item.CustomWorkout;
			// Remaining items get consecutive positions from 0, and each one is saved with its own
			// update. Deleting the middle of three items leaves positions 0 and 1.
			int current = 0;
			foreach (var toUpdateItem in workout.WorkoutItems)
			{
				if (toUpdateItem.Id != item.Id)
				{
					toUpdateItem.Position = current;
					await Table.UpdateAsync(toUpdateItem);
					current++;
				}
			}
		}
	}
}
