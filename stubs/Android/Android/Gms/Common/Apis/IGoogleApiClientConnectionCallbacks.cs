// Stand-in for Google Play services' GoogleApiClient.ConnectionCallbacks.
using Android.OS;

namespace Android.Gms.Common.Apis
{
    public interface IGoogleApiClientConnectionCallbacks : Android.Runtime.IJavaObject
    {
        void OnConnected(Bundle connectionHint);

        void OnConnectionSuspended(int cause);
    }
}
