// Stand-in for Google Play services' GooglePlayServicesClient.OnConnectionFailedListener.
namespace Android.Gms.Common
{
    public interface IGooglePlayServicesClientOnConnectionFailedListener : Android.Runtime.IJavaObject
    {
        void OnConnectionFailed(ConnectionResult result);
    }
}
