/*
 * Declares seven empty bootstrap classes, each tying MvvmCross's MvxPluginBootstrapAction to one
 * plugin's PluginLoader so that plugin is loaded during platform setup. All behaviour comes from
 * the generic base, so adding or dropping a plugin means adding or removing one such class.
 */
using MvvmCross.Platform.Plugins;

namespace RBT.Droid.Bootstrap
{
    public class ColorPluginBootstrap
        : MvxPluginBootstrapAction<MvvmCross.Plugins.Color.PluginLoader>
    {
    }

    public class DownloadCachePluginBootstrap
        : MvxPluginBootstrapAction<MvvmCross.Plugins.DownloadCache.PluginLoader>
    {
    }

    public class FilePluginBootstrap
        : MvxPluginBootstrapAction<MvvmCross.Plugins.File.PluginLoader>
    {
    }

    public class JsonPluginBootstrap
        : MvxPluginBootstrapAction<MvvmCross.Plugins.Json.PluginLoader>
    {
    }

    public class MessengerPluginBootstrap
        : MvxPluginBootstrapAction<MvvmCross.Plugins.Messenger.PluginLoader>
    {
    }

    public class SqlitePluginBootstrap
        : MvxPluginBootstrapAction<MvvmCross.Plugins.Sqlite.PluginLoader>
    {
    }

    public class VisibilityPluginBootstrap
        : MvxPluginBootstrapAction<MvvmCross.Plugins.Visibility.PluginLoader>
    {
    }
}
