using System;
using System.IO;
using System.Threading.Tasks;
using AndroidHost;
using Android.Gms.Wearable;
using MvvmCross.Droid.Platform;
using MvvmCross.Platform;
using Ralsavik.Core;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace RBT.Tests
{
	/// <summary>
	/// One device: the phone app (and with wear the watch app) started through its Setup in the
	/// Android host on a data folder; all devices of a test share one backend folder.
	/// </summary>
	public class Device
	{
		static Host _running;

		public string Home { get; }
		public Host Host { get; private set; }

		Device(string home)
		{
			Home = home;
		}

		public static string NewFolder()
		{
			var dir = Path.Combine(Path.GetTempPath(), "rbt-tests", Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			return dir;
		}

		public static Device Start(string backend = null, string home = null, bool wear = false)
		{
			Environment.SetEnvironmentVariable("MOBILE_SERVICES_DIR", backend ?? NewFolder());
			var device = new Device(home ?? NewFolder());
			device.Boot(wear);
			return device;
		}

		// Starts the app again on the same folder, as after the process was ended.
		public void Boot(bool wear = false)
		{
			// Ending the last app's activity stops its screens, so no workout of it ticks on.
			_running?.Do(() => Android.App.Application.CurrentActivity?.Finish());
			_running?.Dispose();
			MvxAndroidSetupSingleton.Reset();
			WearableMessageHub.Reset();
			Host = _running = Host.Start(Home, wear);
			Wait(() => Host.Get(() => Mvx.Resolve<IAzureService>().Client.SyncContext.IsInitialized && !Mvx.Resolve<IAzureService>().IsRestoring));
		}

		public static void Wait(Func<bool> done, int seconds = 20)
		{
			var until = DateTime.Now.AddSeconds(seconds);
			while (!done())
			{
				Assert.True(DateTime.Now < until, "timed out");
				Task.Delay(10).Wait();
			}
		}
	}
}
