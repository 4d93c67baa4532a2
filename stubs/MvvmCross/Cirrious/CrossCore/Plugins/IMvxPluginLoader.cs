// Stand-in for Cirrious.CrossCore.Plugins.IMvxPluginLoader (MvvmCross): loads a plugin's services once.
namespace Cirrious.CrossCore.Plugins
{
    public interface IMvxPluginLoader
    {
        void EnsureLoaded();
    }
}
