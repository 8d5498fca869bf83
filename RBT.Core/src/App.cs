/*
 * Sets up the app's strings, culture and start screen, and turns watch messages into workout
 * starts. After the plugins load, a watch hub, if one resolves, gets DataReceived hooked up. A
 * message can start a quick workout or a custom one. Either way the workout service gets the new
 * workout, and the workout screen opens only if PrepareWorkout returns true.
 */
using Ralsavik.Core;
using MvvmCross.Platform.IoC;
using MvvmCross.Core.ViewModels;
using RBT.Core.ViewModels;
using MvvmCross.Platform;
using MvvmCross.Platform.Plugins;
using MvvmCross.Platform.Core;
using System.Resources;
using System.Globalization;
using Newtonsoft.Json;
using Ralsavik.Watch;
using MvvmCross.Core.Views;

namespace RBT.Core
{
	public class App : BaseApplication
	{
		public override ResourceManager StringsResourceManager { get { return Strings.ResourceManager; } }
		public override CultureInfo Culture { get { return Strings.Culture; } }

		public override void Initialize ()
		{
			base.Initialize ();
			RegisterAppStart<MainViewModel> ();
		}

		public override void LoadPlugins (IMvxPluginManager pluginManager)
		{
			base.LoadPlugins (pluginManager);
			// If no watch hub is returned, watch messages are never handled.
			var central = Mvx.GetSingleton<IWatchCentral>();
			if (central != null)
				central.DataReceived += DataReceived;
		}

		/// <summary>
		/// One message may carry both keys, so both are checked independently.
		/// </summary>
		private void DataReceived (object sender, MvxPebbleDataReceivedArgs e)
		{
			// Any value under StartQuick starts a quick workout; the value itself is not read.
			var message = e.Data.Long (PebbleConstant.StartQuick);
			if (message != null)
			{
				var workoutService = Mvx.Resolve<IWorkoutService> ();
				workoutService.CurrentWorkout = new QuickWorkout ();
				if (workoutService.PrepareWorkout ())
				{
					Mvx.Resolve<IMvxViewDispatcher> ().ShowViewModel (new MvxViewModelRequest<WorkoutViewModel> ());
				}
			}
			message = e.Data.Long(PebbleConstant.CustomWorkout);
			// -1 is a request for the workout list, handled by WatchService, not a start command;
			// other values index CustomWorkoutService.All.
			if (message != null && message != -1)
			{
				var workoutService = Mvx.Resolve<IWorkoutService> ();
				// The value is the list index, so 2 picks the third custom workout.
				workoutService.CurrentWorkout = Mvx.GetSingleton<ICustomWorkoutService> ().All[(int)message];
				if (workoutService.PrepareWorkout ())
				{
					Mvx.Resolve<IMvxViewDispatcher> ().ShowViewModel (new MvxViewModelRequest<WorkoutViewModel> ());
				}
			}
		}
	}
}
