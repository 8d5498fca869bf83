// Stand-in for the MvvmCross 4 SQLitePCL plugin (sqlite-net build): connections as real SQLite.SQLiteConnection.
using System.IO;
using MvvmCross.Platform;
using MvvmCross.Platform.Plugins;
using MvvmCross.Plugins.File;
using SQLite;

namespace MvvmCross.Plugins.Sqlite
{
	public class SqLiteConfig
	{
		public SqLiteConfig(string databaseName, bool storeDateTimeAsTicks = true, SQLiteOpenFlags? openFlags = null)
		{
			DatabaseName = databaseName;
			StoreDateTimeAsTicks = storeDateTimeAsTicks;
			OpenFlags = openFlags;
		}

		public string DatabaseName { get; private set; }
		public bool StoreDateTimeAsTicks { get; private set; }
		public SQLiteOpenFlags? OpenFlags { get; private set; }
	}

	public interface IMvxSqliteConnectionFactory
	{
		SQLiteConnection GetConnection(SqLiteConfig config, bool prefixPlatformPath = true);
	}

	// Opens (creating when missing) the database, under the device folder unless prefixPlatformPath is false.
	public class MvxSqliteConnectionFactory : IMvxSqliteConnectionFactory
	{
		public SQLiteConnection GetConnection(SqLiteConfig config, bool prefixPlatformPath = true)
		{
			var path = prefixPlatformPath ? Path.Combine(MvxFileStore.DeviceFolder, config.DatabaseName) : config.DatabaseName;
			var flags = config.OpenFlags ?? (SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create | SQLiteOpenFlags.FullMutex);
			return new SQLiteConnection(path, flags, config.StoreDateTimeAsTicks);
		}
	}

	public class PluginLoader : IMvxPluginLoader
	{
		public static PluginLoader Instance { get; } = new PluginLoader();

		public void EnsureLoaded()
		{
			if (!Mvx.CanResolve<IMvxSqliteConnectionFactory>())
			{
				Mvx.RegisterSingleton<IMvxSqliteConnectionFactory>(new MvxSqliteConnectionFactory());
			}
		}
	}
}
