// Stand-in for Cirrious.MvvmCross.Plugins.Sqlite.PluginLoader (MvvmCross Sqlite plugin): the connection factory is the
// host's (registered by its platform part); loading checks that one is there.
using Cirrious.CrossCore;
using Cirrious.CrossCore.Platform;
using Cirrious.CrossCore.Plugins;

namespace Cirrious.MvvmCross.Plugins.Sqlite
{
    public class PluginLoader : IMvxPluginLoader
    {
        public static readonly PluginLoader Instance = new PluginLoader();

        public void EnsureLoaded()
        {
            if (!Mvx.CanResolve<ISQLiteConnectionFactory>())
            {
                MvxTrace.Warning("Sqlite plugin: the host has registered no ISQLiteConnectionFactory");
            }
        }
    }
}
