// Stand-in for Cirrious.MvvmCross.Platform.MvxNavigationSerializer (MvvmCross).
using Cirrious.MvvmCross.ViewModels;
using Cirrious.CrossCore.Platform;

namespace Cirrious.MvvmCross.Platform
{
    public class MvxNavigationSerializer : IMvxNavigationSerializer
    {
        public MvxNavigationSerializer(IMvxTextSerializer serializer)
        {
            Serializer = serializer;
        }

        public IMvxTextSerializer Serializer { get; private set; }
    }
}
