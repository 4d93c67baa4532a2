// Stand-in for Cirrious.MvvmCross.Platform.IMvxNavigationSerializer (MvvmCross).
using Cirrious.CrossCore.Platform;

namespace Cirrious.MvvmCross.Platform
{
    public interface IMvxNavigationSerializer
    {
        IMvxTextSerializer Serializer { get; }
    }
}
