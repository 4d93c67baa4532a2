/*
 * Reports connectivity changes to a callback. Start registers a new receiver for connectivity
 * broadcasts, OnReceive passes the active network to NetworkStatusChanged, and disposing the
 * receiver unregisters it.
 */
using System;
using Android.Content;
using Android.Net;

namespace Nokia.Music.Client.Droid.ClientSpecific
{
    [BroadcastReceiver]
    public class NetworkStatusBroadcastReceiver : BroadcastReceiver
    {
        /// <summary>
        /// Shared by every instance and overwritten by each Start, so Dispose unregisters through
        /// whichever context was started last.
        /// </summary>
        private static Android.Content.Context _context;

        private bool _registered;

        public Action<NetworkInfo> NetworkStatusChanged
        {
            get;
            set;
        }

        public static NetworkStatusBroadcastReceiver Start(Android.Content.Context context)
        {
            _context = context;
            var receiver = new NetworkStatusBroadcastReceiver();
            _context.RegisterReceiver(receiver, new IntentFilter(ConnectivityManager.ConnectivityAction));
            receiver._registered = true;
            return receiver;
        }

        public override void OnReceive(Android.Content.Context context, Intent intent)
        {
            var connectivityManager = (ConnectivityManager)context.GetSystemService(Android.Content.Context.ConnectivityService);
            var activeConnection = connectivityManager.ActiveNetworkInfo;
            // Copied once so the callback cannot become null between the check and the call;
            // nothing is reported while there is no active network.
            var networkStatusChanged = NetworkStatusChanged;
            if ((activeConnection != null) && (networkStatusChanged != null)) 
            {
                networkStatusChanged(activeConnection);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (_registered && _context != null)
            {
                _context.UnregisterReceiver(this);
                _registered = false;
            }
            base.Dispose(disposing);
        }
    }
}
