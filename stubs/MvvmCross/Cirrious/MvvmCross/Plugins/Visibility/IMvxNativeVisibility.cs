// Stand-in for Cirrious.MvvmCross.Plugins.Visibility.IMvxNativeVisibility (MvvmCross): turns MvxVisibility into the
// host's own visibility value (registered by the platform part).
using Cirrious.CrossCore.UI;

namespace Cirrious.MvvmCross.Plugins.Visibility
{
    public interface IMvxNativeVisibility
    {
        object ToNative(MvxVisibility visibility);
    }
}
