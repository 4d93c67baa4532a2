// Stand-in for Cirrious.MvvmCross.Plugins.Messenger.PluginLoader (MvvmCross): registers the messenger hub.
using Cirrious.CrossCore;
using Cirrious.CrossCore.Plugins;

namespace Cirrious.MvvmCross.Plugins.Messenger
{
    public class PluginLoader : IMvxPluginLoader
    {
        public static readonly PluginLoader Instance = new PluginLoader();

        private bool _loaded;

        public void EnsureLoaded()
        {
            if (_loaded)
            {
                return;
            }

            Mvx.RegisterSingleton<IMvxMessenger>(new MvxMessengerHub());
            _loaded = true;
        }
    }
}
