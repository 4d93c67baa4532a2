/*
 * Bootstrap action that makes MvvmCross load the Visibility plugin's PluginLoader at startup.
 */
using Cirrious.CrossCore.Plugins;
using Cirrious.MvvmCross.Plugins.Visibility;

namespace Nokia.Music.Client.Droid.Bootstrap
{
    public class VisibilityPluginBootstrap : MvxPluginBootstrapAction<PluginLoader>
    {
    }
}
