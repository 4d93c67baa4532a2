// Stand-in for Google Play services' AppEventListener.
using Android.Runtime;

namespace Android.Gms.Ads.DoubleClick
{
    public interface IAppEventListener : IJavaObject
    {
        void OnAppEvent(string name, string info);
    }
}
