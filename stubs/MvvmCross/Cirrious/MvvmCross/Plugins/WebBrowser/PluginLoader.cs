// Stand-in for Cirrious.MvvmCross.Plugins.WebBrowser.PluginLoader (MvvmCross): the browser task itself is the host's,
// registered by its platform part; loading checks that one is there.
using Cirrious.CrossCore;
using Cirrious.CrossCore.Platform;
using Cirrious.CrossCore.Plugins;

namespace Cirrious.MvvmCross.Plugins.WebBrowser
{
    public class PluginLoader : IMvxPluginLoader
    {
        public static readonly PluginLoader Instance = new PluginLoader();

        public void EnsureLoaded()
        {
            if (!Mvx.CanResolve<IMvxWebBrowserTask>())
            {
                MvxTrace.Warning("WebBrowser plugin: the host has registered no IMvxWebBrowserTask");
            }
        }
    }
}
