// Stand-in for android.net.ConnectivityManager over the stand-in network state (StandIn.Android.Network).
namespace Android.Net
{
    public class ConnectivityManager : Java.Lang.Object
    {
        public const string ConnectivityAction = "android.net.conn.CONNECTIVITY_CHANGE";
        public const string ExtraNoConnectivity = "noConnectivity";

        public NetworkInfo ActiveNetworkInfo
        {
            get { return StandIn.Android.Network.IsConnected ? new NetworkInfo(StandIn.Android.Network.Type, true) : null; }
        }

        public NetworkInfo GetNetworkInfo(ConnectivityType networkType)
        {
            return new NetworkInfo(networkType, StandIn.Android.Network.IsConnected && StandIn.Android.Network.Type == networkType);
        }

        public NetworkInfo[] GetAllNetworkInfo()
        {
            return new[] { GetNetworkInfo(ConnectivityType.Wifi), GetNetworkInfo(ConnectivityType.Mobile) };
        }
    }
}
