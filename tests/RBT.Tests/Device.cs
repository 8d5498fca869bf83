using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using Acr.UserDialogs;
using Microsoft.WindowsAzure.MobileServices;
using MvvmCross.Core.ViewModels;
using MvvmCross.Core.Views;
using MvvmCross.Platform;
using MvvmCross.Platform.IoC;
using MvvmCross.Platform.Plugins;
using Ralsavik.Core;
using Ralsavik.Watch;
using RBT.Core;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace RBT.Tests
{
	/// <summary>
	/// Boots the app on one device folder as the platform start does: platform services, plugins,
	/// App, then the data restore. All devices of a test share one backend folder.
	/// </summary>
	public class Device
	{
		public string Home { get; }
		public List<MvxViewModelRequest> Shown { get; } = new List<MvxViewModelRequest>();
		public List<string> Alerts { get; } = new List<string>();

		public Device(string home)
		{
			Home = home;
		}

		public static string NewFolder()
		{
			var dir = Path.Combine(Path.GetTempPath(), "rbt-tests", Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			return dir;
		}

		public static Device Start(string backend = null, string home = null)
		{
			Environment.SetEnvironmentVariable("MOBILE_SERVICES_DIR", backend ?? NewFolder());
			var device = new Device(home ?? NewFolder());
			device.Boot();
			return device;
		}

		public void Boot()
		{
			Environment.SetEnvironmentVariable("HOME", Home);
			MvxSimpleIoCContainer.Initialize();
			Mvx.RegisterSingleton<IWatchCentral>(new WatchCentral());
			Mvx.RegisterSingleton<IAzureSpecificService>(new TestAzureSpecificService());
			Mvx.RegisterSingleton<IMvxViewDispatcher>(new Dispatcher(this));
			UserDialogs.Instance = new Dialogs(this);
			var plugins = new MvxPluginManager();
			plugins.EnsurePluginLoaded<MvvmCross.Plugins.File.PluginLoader>();
			plugins.EnsurePluginLoaded<MvvmCross.Plugins.Json.PluginLoader>();
			plugins.EnsurePluginLoaded<MvvmCross.Plugins.Messenger.PluginLoader>();
			plugins.EnsurePluginLoaded<MvvmCross.Plugins.Sqlite.PluginLoader>();
			plugins.EnsurePluginLoaded<MvvmCross.Plugins.DownloadCache.PluginLoader>();
			var app = new App();
			Mvx.RegisterSingleton<IMvxApplication>(app);
			app.LoadPlugins(plugins);
			app.Initialize();
			Mvx.Resolve<IAzureService>().RestoreData();
			Wait(() => Mvx.Resolve<IAzureService>().Client.SyncContext.IsInitialized && !Mvx.Resolve<IAzureService>().IsRestoring);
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

		class TestAzureSpecificService : IAzureSpecificService
		{
			public Task<MobileServiceUser> Login(IMobileServiceClient client, MobileServiceAuthenticationProvider provider)
			{
				return ((MobileServiceClient)client).LoginAsync(provider);
			}

			public Task Logout(IMobileServiceClient client)
			{
				return client.LogoutAsync();
			}

			public string CreateFolder(string path)
			{
				return Path.Combine(MvvmCross.Plugins.File.MvxFileStore.DeviceFolder, path);
			}

			public void Init()
			{
			}
		}

		class Dispatcher : IMvxViewDispatcher
		{
			readonly Device _device;
			public Dispatcher(Device device) { _device = device; }
			public bool ShowViewModel(MvxViewModelRequest request) { _device.Shown.Add(request); return true; }
			public bool ChangePresentation(MvxPresentationHint hint) { return true; }
		}

		class Dialogs : AbstractUserDialogs
		{
			readonly Device _device;
			public Dialogs(Device device) { _device = device; }
			public override IDisposable Alert(AlertConfig config) { _device.Alerts.Add(config.Message); config.OnAction?.Invoke(); return null; }
			public override IDisposable Confirm(ConfirmConfig config) { config.OnAction?.Invoke(true); return null; }
			public override IDisposable ActionSheet(ActionSheetConfig config) { return null; }
			public override IDisposable Prompt(PromptConfig config) { return null; }
			public override void ShowLoading(string title = null) { }
			public override void HideLoading() { }
		}
	}
}
