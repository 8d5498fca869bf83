// Stand-in for the MvvmCross 4 DownloadCache plugin: a file cache under <device folder>/_Caches.
using System;
using System.IO;
using System.Net.Http;
using System.Security.Cryptography;
using System.Text;
using MvvmCross.Platform;
using MvvmCross.Platform.Plugins;
using MvvmCross.Plugins.File;

namespace MvvmCross.Plugins.DownloadCache
{
	public interface IMvxFileDownloadCache
	{
		void RequestLocalFilePath(string httpSource, Action<string> success, Action<Exception> error);
		void Clear(string httpSource);
	}

	// http(s) sources are downloaded, file:// and local paths (relative ones under the device folder) are copied.
	public class MvxFileDownloadCache : IMvxFileDownloadCache
	{
		private static readonly HttpClient Http = new HttpClient();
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

		// Calls success at once for a cached or local source, after the download for an http(s) one.
		public async void RequestLocalFilePath(string httpSource, Action<string> success, Action<Exception> error)
		{
			var localPath = CachePath(httpSource);
			try
			{
				if (!System.IO.File.Exists(localPath))
				{
					Directory.CreateDirectory(Path.GetDirectoryName(localPath));
					Uri uri;
					if (Uri.TryCreate(httpSource, UriKind.Absolute, out uri) && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps))
					{
						System.IO.File.WriteAllBytes(localPath, await Http.GetByteArrayAsync(uri));
					}
					else
					{
						System.IO.File.Copy(uri != null && uri.IsFile ? uri.LocalPath : Path.Combine(_rootFolder, httpSource), localPath, true);
					}
				}
			}
			catch (Exception e)
			{
				error?.Invoke(e);
				return;
			}
			success?.Invoke(localPath);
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
