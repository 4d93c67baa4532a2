// Stand-in for Cirrious.MvvmCross.Plugins.File.PluginLoader (MvvmCross): the file store is the host's (the app reaches
// files through its own IFileOperations), so loading only records that the plugin was asked for.
using Cirrious.CrossCore.Platform;
using Cirrious.CrossCore.Plugins;

namespace Cirrious.MvvmCross.Plugins.File
{
    public class PluginLoader : IMvxPluginLoader
    {
        public static readonly PluginLoader Instance = new PluginLoader();

        public bool IsLoaded { get; private set; }

        public void EnsureLoaded()
        {
            if (!IsLoaded)
            {
                MvxTrace.Trace("File plugin loaded");
                IsLoaded = true;
            }
        }
    }
}
