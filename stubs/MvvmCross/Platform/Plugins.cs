// Stand-in for MvvmCross 4 plugin loading (IMvxPluginManager, IMvxPluginLoader, MvxPluginBootstrapAction).
using System;

namespace MvvmCross.Platform.Plugins
{
	public interface IMvxPluginLoader
	{
		void EnsureLoaded();
	}

	public interface IMvxPluginManager
	{
		void EnsurePluginLoaded<TLoader>() where TLoader : IMvxPluginLoader;
	}

	// Loads a plugin through its static Instance property, or a new instance when it has none.
	public class MvxPluginManager : IMvxPluginManager
	{
		public void EnsurePluginLoaded<TLoader>() where TLoader : IMvxPluginLoader
		{
			var instance = typeof(TLoader).GetProperty("Instance");
			var loader = (IMvxPluginLoader)(instance != null ? instance.GetValue(null) : Activator.CreateInstance(typeof(TLoader)));
			loader.EnsureLoaded();
		}
	}

	public class MvxPluginBootstrapAction<TPlugin> where TPlugin : IMvxPluginLoader
	{
		public virtual void Run()
		{
			IMvxPluginManager manager;
			if (!Mvx.TryResolve(out manager))
			{
				manager = new MvxPluginManager();
			}
			manager.EnsurePluginLoaded<TPlugin>();
		}
	}
}
