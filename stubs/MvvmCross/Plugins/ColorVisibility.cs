// Stand-in for the MvvmCross 4 Color and Visibility plugins: nothing portable to register (MvxColor and MvxVisibility are plain types).
using MvvmCross.Platform.Plugins;

namespace MvvmCross.Plugins.Color
{
	public class PluginLoader : IMvxPluginLoader
	{
		public static PluginLoader Instance { get; } = new PluginLoader();

		public void EnsureLoaded()
		{
		}
	}
}

namespace MvvmCross.Plugins.Visibility
{
	public class PluginLoader : IMvxPluginLoader
	{
		public static PluginLoader Instance { get; } = new PluginLoader();

		public void EnsureLoaded()
		{
		}
	}
}
