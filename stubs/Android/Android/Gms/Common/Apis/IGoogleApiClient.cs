// Stand-in for Google Play services' GoogleApiClient.
namespace Android.Gms.Common.Apis
{
    public interface IGoogleApiClient : Android.Runtime.IJavaObject
    {
        bool IsConnected { get; }

        void Connect();

        void Disconnect();
    }
}
