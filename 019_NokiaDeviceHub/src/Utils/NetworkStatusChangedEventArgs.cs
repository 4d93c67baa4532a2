/*
 * Snapshot handed to NetworkStatusChanged subscribers: a Wi-Fi flag and the connection type at the
 * moment the event was raised, both fixed at construction.
 */
using System;

namespace Nokia.DeviceHub.Utils
{
    public class NetworkStatusChangedEventArgs : EventArgs
    {
        public NetworkStatusChangedEventArgs(bool isWifiEnabled, InternetInterfaceType internetConnection)
        {
            this.IsWiFiEnabled = isWifiEnabled;
            this.InternetConnection = internetConnection;
        }

        public bool IsWiFiEnabled
        {
            get;
            private set;
        }

        public InternetInterfaceType InternetConnection
        {
            get;
            private set;
        }
    }
}
