/*
 * Declares the completed-workout-item service interface and its implementation, which adds nothing
 * to the generic private collection service.
 */
using Microsoft.WindowsAzure.MobileServices.Sync;
using Ralsavik.Core;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using Newtonsoft.Json.Linq;

namespace RBT.Core
{
	public interface ICompletedWorkoutItemService : IBasePrivateCollectionService<CompletedWorkoutItem>
	{
	}

	public class CompletedWorkoutItemService : BasePrivateCollectionService<CompletedWorkoutItem>,ICompletedWorkoutItemService
	{
	}
}
