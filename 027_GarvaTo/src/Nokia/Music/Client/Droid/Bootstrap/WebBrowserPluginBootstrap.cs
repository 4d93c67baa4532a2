/*
 * Bootstrap action that makes MvvmCross load the WebBrowser plugin's PluginLoader at startup.
 */
using Cirrious.CrossCore.Plugins;
using Cirrious.MvvmCross.Plugins.WebBrowser;

namespace Nokia.Music.Client.Droid.Bootstrap
{
    public class WebBrowserPluginBootstrap : MvxPluginBootstrapAction<PluginLoader>
    {
    }
}
