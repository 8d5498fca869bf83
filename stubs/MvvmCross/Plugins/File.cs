// Stand-in for the MvvmCross 4 File plugin: IMvxFileStore on a base folder (the device folder, HOME).
using System;
using System.IO;
using MvvmCross.Platform;
using MvvmCross.Platform.Plugins;

namespace MvvmCross.Plugins.File
{
	public interface IMvxFileStore
	{
		string PathCombine(string items0, string items1);
		bool TryReadTextFile(string path, out string contents);
		void EnsureFolderExists(string folderPath);
		void WriteFile(string path, string contents);
		Stream OpenRead(string path);
	}

	// Relative paths resolve under BasePath; absolute paths are used as they are.
	public class MvxFileStore : IMvxFileStore
	{
		public MvxFileStore(string basePath)
		{
			BasePath = basePath;
		}

		public string BasePath { get; private set; }

		// The app's files folder, as on Android: SpecialFolder.Personal (on Unix $HOME/Documents), created on first use.
		public static string DeviceFolder
		{
			get { return Environment.GetFolderPath(Environment.SpecialFolder.Personal, Environment.SpecialFolderOption.Create); }
		}

		private string FullPath(string path)
		{
			return Path.Combine(BasePath, path);
		}

		public string PathCombine(string items0, string items1)
		{
			return Path.Combine(items0, items1);
		}

		public bool TryReadTextFile(string path, out string contents)
		{
			var fullPath = FullPath(path);
			contents = System.IO.File.Exists(fullPath) ? System.IO.File.ReadAllText(fullPath) : null;
			return contents != null;
		}

		public void EnsureFolderExists(string folderPath)
		{
			Directory.CreateDirectory(FullPath(folderPath));
		}

		public void WriteFile(string path, string contents)
		{
			System.IO.File.WriteAllText(FullPath(path), contents);
		}

		// Null when the file does not exist.
		public Stream OpenRead(string path)
		{
			var fullPath = FullPath(path);
			return System.IO.File.Exists(fullPath) ? System.IO.File.OpenRead(fullPath) : null;
		}
	}

	public class PluginLoader : IMvxPluginLoader
	{
		public static PluginLoader Instance { get; } = new PluginLoader();

		public void EnsureLoaded()
		{
			if (!Mvx.CanResolve<IMvxFileStore>())
			{
				Mvx.RegisterSingleton<IMvxFileStore>(new MvxFileStore(MvxFileStore.DeviceFolder));
			}
		}
	}
}
