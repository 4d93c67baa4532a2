// Stand-in for Microsoft.Phone.Net.NetworkInformation.NetworkInterfaceList (Windows Phone): the stand-in phone has one
// WiFi interface, connected to the network named by WP_WIFI_SSID (default "StandInWiFi") while this machine has a
// network (WP_WIFI=on or off overrides).
using System;
using System.Collections;
using System.Collections.Generic;

namespace Microsoft.Phone.Net.NetworkInformation
{
    public sealed class NetworkInterfaceList : IEnumerable<NetworkInterfaceInfo>, IEnumerator<NetworkInterfaceInfo>
    {
        private readonly List<NetworkInterfaceInfo> interfaces = new List<NetworkInterfaceInfo>();
        private int position;

        public NetworkInterfaceList()
        {
            string wifi = Environment.GetEnvironmentVariable("WP_WIFI");
            bool connected = wifi == "on" || (wifi != "off" && System.Net.NetworkInformation.NetworkInterface.GetIsNetworkAvailable());
            interfaces.Add(new NetworkInterfaceInfo
            {
                InterfaceName = Environment.GetEnvironmentVariable("WP_WIFI_SSID") ?? "StandInWiFi",
                Description = "WiFi",
                InterfaceType = NetworkInterfaceType.Wireless80211,
                InterfaceSubtype = NetworkInterfaceSubType.WiFi,
                InterfaceState = connected ? ConnectState.Connected : ConnectState.Disconnected,
                Bandwidth = 54000
            });
        }

        public NetworkInterfaceInfo Current
        {
            get { return position < interfaces.Count ? interfaces[position] : null; }
        }

        object IEnumerator.Current
        {
            get { return Current; }
        }

        public bool MoveNext()
        {
            if (position < interfaces.Count)
            {
                position++;
            }
            return position < interfaces.Count;
        }

        public void Reset()
        {
            position = 0;
        }

        public void Dispose()
        {
        }

        public IEnumerator<NetworkInterfaceInfo> GetEnumerator()
        {
            return interfaces.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
