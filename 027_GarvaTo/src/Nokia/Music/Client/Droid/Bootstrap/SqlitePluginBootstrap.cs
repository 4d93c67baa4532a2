/*
 * Bootstrap action that makes MvvmCross load the Sqlite plugin's PluginLoader at startup.
 */
using Cirrious.CrossCore.Plugins;
using Cirrious.MvvmCross.Plugins.Sqlite;

namespace Nokia.Music.Client.Droid.Bootstrap
{
    public class SqlitePluginBootstrap : MvxPluginBootstrapAction<PluginLoader>
    {
    }
}
