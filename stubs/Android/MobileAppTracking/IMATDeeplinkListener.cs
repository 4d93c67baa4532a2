// Stand-in for the MobileAppTracking SDK's MATDeeplinkListener.
using Android.Runtime;

namespace MobileAppTracking
{
    public interface IMATDeeplinkListener : IJavaObject
    {
        void DidReceiveDeeplink(string deeplink);

        void DidFailDeeplink(string error);
    }
}
