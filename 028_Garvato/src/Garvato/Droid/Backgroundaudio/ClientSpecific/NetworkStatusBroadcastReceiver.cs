using System;
using Android.Content;
using Android.Net;

namespace GarvaTo.Droid.BackgroundAudio.ClientSpecific
{
    /// <summary>
    /// Reports connectivity changes with the network now active, or null when there is none.
    /// </summary>
    [BroadcastReceiver]
    public class NetworkStatusBroadcastReceiver : BroadcastReceiver
    {
        public event Action<NetworkInfo> NetworkStatusChanged;

        /// <summary>
        /// A receiver registered with the context for connectivity changes.
        /// </summary>
        public static NetworkStatusBroadcastReceiver Start(Context context)
        {
            var receiver = new NetworkStatusBroadcastReceiver();
            context.RegisterReceiver(receiver, new IntentFilter(ConnectivityManager.ConnectivityAction));
            return receiver;
        }

        public override void OnReceive(Context context, Intent intent)
        {
            var connectivityManager = (ConnectivityManager)context.GetSystemService(Context.ConnectivityService);
            var activeConnection = connectivityManager.ActiveNetworkInfo;
            var networkStatusChanged = NetworkStatusChanged;
            if (networkStatusChanged != null)
            {
                networkStatusChanged(activeConnection);
            }
        }
    }
}
