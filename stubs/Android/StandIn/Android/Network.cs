// Stand-in support: the device's network (Wi-Fi by default); changing it broadcasts CONNECTIVITY_CHANGE.
using Android.Content;
using Android.Net;

namespace StandIn.Android
{
    public static class Network
    {
        public static bool IsConnected { get; private set; } = true;

        public static ConnectivityType Type { get; private set; } = ConnectivityType.Wifi;

        public static void Set(bool connected, ConnectivityType type)
        {
            IsConnected = connected;
            Type = type;
            var intent = new Intent(ConnectivityManager.ConnectivityAction);
            if (!connected) intent.PutExtra(ConnectivityManager.ExtraNoConnectivity, true);
            AndroidHost.Current.SendBroadcast(AndroidHost.Current.Application, intent);
        }
    }
}
