// Stand-in for Cirrious.MvvmCross.Plugins.Visibility.PluginLoader (MvvmCross): the native visibility mapping is the
// host's, registered by its platform part; loading checks that one is there.
using Cirrious.CrossCore;
using Cirrious.CrossCore.Platform;
using Cirrious.CrossCore.Plugins;

namespace Cirrious.MvvmCross.Plugins.Visibility
{
    public class PluginLoader : IMvxPluginLoader
    {
        public static readonly PluginLoader Instance = new PluginLoader();

        public void EnsureLoaded()
        {
            if (!Mvx.CanResolve<IMvxNativeVisibility>())
            {
                MvxTrace.Trace("Visibility plugin: no native visibility registered, MvxVisibility values are used");
            }
        }
    }
}
