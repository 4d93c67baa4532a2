// Stand-in for Google Play services' GoogleApiClient.OnConnectionFailedListener.
namespace Android.Gms.Common.Apis
{
    public interface IGoogleApiClientOnConnectionFailedListener : Android.Runtime.IJavaObject
    {
        void OnConnectionFailed(ConnectionResult result);
    }
}
