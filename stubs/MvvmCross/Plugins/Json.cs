// Stand-in for the MvvmCross 4 Json plugin: IMvxJsonConverter on Newtonsoft.Json.
using MvvmCross.Platform;
using MvvmCross.Platform.Platform;
using MvvmCross.Platform.Plugins;
using Newtonsoft.Json;

namespace MvvmCross.Plugins.Json
{
	/// <summary>
	/// Serializes and deserializes with Json.NET's default settings, where the MvvmCross converter
	/// passes its own, such as ISO date handling.
	/// </summary>
	public class MvxJsonConverter : IMvxJsonConverter
	{
		public T DeserializeObject<T>(string inputText)
		{
			return JsonConvert.DeserializeObject<T>(inputText);
		}

		public string SerializeObject(object toSerialise)
		{
			return JsonConvert.SerializeObject(toSerialise);
		}
	}

	public class PluginLoader : IMvxPluginLoader
	{
		public static PluginLoader Instance { get; } = new PluginLoader();

		public void EnsureLoaded()
		{
			if (!Mvx.CanResolve<IMvxJsonConverter>())
			{
				Mvx.RegisterSingleton<IMvxJsonConverter>(new MvxJsonConverter());
			}
		}
	}
}
