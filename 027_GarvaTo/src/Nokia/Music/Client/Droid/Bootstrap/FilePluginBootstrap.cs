/*
 * Bootstrap action that makes MvvmCross load the File plugin's PluginLoader at startup.
 */
using Cirrious.CrossCore.Plugins;
using Cirrious.MvvmCross.Plugins.File;

namespace Nokia.Music.Client.Droid.Bootstrap
{
    public class FilePluginBootstrap : MvxPluginBootstrapAction<PluginLoader>
    {
    }
}
