// Stand-in for Cirrious.MvvmCross.ViewModels.IMvxNavigationSerializer (MvvmCross).
using Cirrious.CrossCore.Platform;

namespace Cirrious.MvvmCross.ViewModels
{
    public interface IMvxNavigationSerializer
    {
        IMvxTextSerializer Serializer { get; }
    }
}
