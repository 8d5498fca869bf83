/*
 * Links the app to a connected watch through IWatchCentral. On creation it tells the watch app to
 * start, then pushes quick-workout settings and custom workout names whenever User or
 * CustomWorkout models change. Settings sent from the watch are applied to the user and saved, and
 * a workout-end text can be sent. If no IWatchCentral resolves, the constructor stops before
 * resolving the other services or subscribing.
 */
using Ralsavik.Core;
using Ralsavik.Watch;
using MvvmCross.Platform;
using System;

namespace RBT.Core
{
	public class WatchService:BaseService, IWatchService
	{
		IWatchCentral WatchCentral { get; }
		IUserService UserService { get; }
		ICustomWorkoutService CustomWorkoutService { get; }

		public WatchService()
		{
			WatchCentral = Mvx.Resolve<IWatchCentral>();
			if (WatchCentral == null)
				return;
			UserService = Mvx.Resolve<IUserService>();
			CustomWorkoutService = Mvx.Resolve<ICustomWorkoutService>();
			WatchCentral.DataReceived += DataReceived;
			SubscribeModel<User>(UpdateUserPebble);
			SubscribeModel<CustomWorkout>(UpdateCustomWorkoutsPebble);
			WatchCentral.SendData("/StartApp", WatchCentral.NewDictionnary());
		}

		public void UpdateCustomWorkoutsPebble()
		{
			if (CustomWorkoutService.All == null)
				return;
			var dict = WatchCentral.NewDictionnary();
			// The count goes under the CustomWorkout key and the names under keys counting up from
			// 500: two workouts send 2, then names at 500 and 501.
			dict.Add(PebbleConstant.CustomWorkout, CustomWorkoutService.All.Count);
			for (int i = 0; i < CustomWorkoutService.All.Count; i++)
			{
				dict.Add(500 + i, CustomWorkoutService.All[i].Name);
			}
			WatchCentral.SendData(dict);
		}

		private async void DataReceived (object sender, MvxPebbleDataReceivedArgs e)
		{
			// A CustomWorkout value of -1 asks for the workout list; a QuickSettings key with any
			// value asks for the current settings.
			var message = e.Data.Long(PebbleConstant.CustomWorkout);
			if (message != null && message == -1)
			{
				UpdateCustomWorkoutsPebble();
			}
			message = e.Data.Long(PebbleConstant.QuickSettings);
			if (message != null)
			{
				UpdateUserPebble();
			}
			// Settings from the watch wait for a loaded user, as UpdateUserPebble does.
			if (UserService.User == null)
				return;
			var needUpdate = false;
			// Each setting key is optional. Boolean settings are true only for the value 1, and
			// numeric ones are cast from long to int. Any key found marks the user for saving.
			message = e.Data.Long(PebbleConstant.Shoulders);
			if (message != null)
			{
				UserService.User.QuickShoulders = message == 1;
				needUpdate = true;
			}
			message = e.Data.Long(PebbleConstant.Arms);
			if (message != null)
			{
				UserService.User.QuickArms = message == 1;
				needUpdate = true;
			}
			message = e.Data.Long(PebbleConstant.Chest);
			if (message != null)
			{
				UserService.User.QuickChest = message == 1;
				needUpdate = true;
			}
			message = e.Data.Long(PebbleConstant.Back);
			if (message != null)
			{
				UserService.User.QuickBack = message == 1;
				needUpdate = true;
			}
			message = e.Data.Long(PebbleConstant.Core);
			if (message != null)
			{
				UserService.User.QuickCore = message == 1;
				needUpdate = true;
			}
			message = e.Data.Long(PebbleConstant.Legs);
			if (message != null)
			{
				UserService.User.QuickLegs = message == 1;
				needUpdate = true;
			}
			message = e.Data.Long(PebbleConstant.WorkoutTime);
			if (message != null)
			{
				UserService.User.QuickWorkoutTime = (int)message;
				needUpdate = true;
			}
			message = e.Data.Long(PebbleConstant.NbReps);
			if (message != null)
			{
				UserService.User.QuickNbReps = (int)message;
				needUpdate = true;
			}
			message = e.Data.Long(PebbleConstant.Duration);
			if (message != null)
			{
				UserService.User.QuickTime = (int)message;
				needUpdate = true;
			}
			message = e.Data.Long(PebbleConstant.IsTimed);
			if (message != null)
			{
				UserService.User.QuickIsTimed = message == 1;
				needUpdate = true;
			}
			if (needUpdate)
			{
				// Saving before the second QuickSettings reply means the watch receives the values
				// that were just stored.
				await UserService.SaveUser ();
			}
			message = e.Data.Long(PebbleConstant.QuickSettings);
			if (message != null)
			{
				UpdateUserPebble();
			}
		}

		public void UpdateUserPebble()
		{
			if (UserService.User == null)
				return;
			// Sends all ten quick settings with booleans as 1 or 0, the same encoding DataReceived
			// reads back.
			var dict = WatchCentral.NewDictionnary();
			dict.Add(PebbleConstant.WorkoutTime, UserService.User.QuickWorkoutTime);
			dict.Add(PebbleConstant.IsTimed, UserService.User.QuickIsTimed ? 1 : 0);
			dict.Add(PebbleConstant.Duration, UserService.User.QuickTime);
			dict.Add(PebbleConstant.NbReps, UserService.User.QuickNbReps);
			dict.Add(PebbleConstant.Shoulders, UserService.User.QuickShoulders ? 1 : 0);
			dict.Add(PebbleConstant.Arms, UserService.User.QuickArms ? 1 : 0);
			dict.Add(PebbleConstant.Chest, UserService.User.QuickChest ? 1 : 0);
			dict.Add(PebbleConstant.Back, UserService.User.QuickBack ? 1 : 0);
			dict.Add(PebbleConstant.Legs, UserService.User.QuickLegs ? 1 : 0);
			dict.Add(PebbleConstant.Core, UserService.User.QuickCore ? 1 : 0);
			WatchCentral.SendData(dict);
		}

		/// <summary>
		/// Sends the given text under the WorkoutEnd key, and does nothing when no watch central
		/// was resolved.
		/// </summary>
		public void EndWorkout(string text)
		{
			if (WatchCentral == null)
				return;
			var dict = WatchCentral.NewDictionnary();
			dict.Add(PebbleConstant.WorkoutEnd, text);
			WatchCentral.SendData(dict);
		}
	}
}
