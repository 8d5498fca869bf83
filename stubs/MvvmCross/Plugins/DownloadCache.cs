// Stand-in for the MvvmCross 4 DownloadCache plugin: a file cache under <device folder>/_Caches.
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using MvvmCross.Platform;
using MvvmCross.Platform.Plugins;
using MvvmCross.Plugins.File;

namespace MvvmCross.Plugins.DownloadCache
{
	public interface IMvxFileDownloadCache
	{
		void Clear(string httpSource);
	}

	// A source's cached copy is the file named by its hash; Clear deletes it.
	public class MvxFileDownloadCache : IMvxFileDownloadCache
	{
		private readonly string _rootFolder;

		public MvxFileDownloadCache(string rootFolder)
		{
			_rootFolder = rootFolder;
		}

		private string CachePath(string httpSource)
		{
			var hash = Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes(httpSource)));
			return Path.Combine(_rootFolder, "_Caches", hash);
		}

		public void Clear(string httpSource)
		{
			if (System.IO.File.Exists(CachePath(httpSource)))
				System.IO.File.Delete(CachePath(httpSource));
		}
	}

	public class PluginLoader : IMvxPluginLoader
	{
		public static PluginLoader Instance { get; } = new PluginLoader();

		public void EnsureLoaded()
		{
			if (!Mvx.CanResolve<IMvxFileDownloadCache>())
			{
				Mvx.RegisterSingleton<IMvxFileDownloadCache>(new MvxFileDownloadCache(MvxFileStore.DeviceFolder));
			}
		}
	}
}
