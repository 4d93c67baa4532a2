/*
 * Tracks the device's connection type and Wi-Fi state and raises NetworkStatusChanged. The
 * constructor subscribes to two system notifications: availability changes raise the event
 * directly, while address changes, like Resfresh, read the current interface type on the thread
 * pool and raise the event only if the mapped InternetInterfaceType differs from the stored one.
 * Wi-Fi status and SSID are not cached; each read re-scans the interface list. The event can
 * therefore fire on a thread-pool thread.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Phone.Net.NetworkInformation;
using Nokia.DeviceHub.Common;
using Windows.System.Threading;

namespace Nokia.DeviceHub.Utils
{
    public class NetworkMonitor : INetworkMonitor
    {
        #region Fields

        /// <summary>
        /// Starts as None and is changed only by UpdateNetworkInfo, so events carry None as the
        /// connection until the first background update.
        /// </summary>
        private InternetInterfaceType internetConnection;
        private bool isWiFiConnected;
        private ILogger logger;

        #endregion

        #region Events

        public event NetworkStatusChanged NetworkStatusChanged;

        #endregion

        #region Constructors

        public NetworkMonitor(ILogger inLogger)
        {
            this.internetConnection = InternetInterfaceType.None;
            this.logger = inLogger;

            // Subscribe to networking notifications
            DeviceNetworkInformation.NetworkAvailabilityChanged +=
                new EventHandler<NetworkNotificationEventArgs>(NetworkAvailabilityChanged);

            // Address changes take the background path, which raises the event only when the
            // connection type differs.
            System.Net.NetworkInformation.NetworkChange.NetworkAddressChanged +=
                new System.Net.NetworkInformation.NetworkAddressChangedEventHandler(NetworkAddressChanged);
        }

        #endregion

        #region Properties

        public bool IsWiFiConnected
        {
            get
            {
                // Re-scans the interfaces on every read, so the value reflects the current state
                // rather than the last event.
                this.UpdateWiFiConnectionStatus();
                return isWiFiConnected;
            }
        }

        public InternetInterfaceType InternetInterface
        {
            get
            {
                return internetConnection;
            }
            private set
            {
                if (internetConnection != value)
                {
                    internetConnection = value;
                }
            }
        }

        public string ConnectedWiFiNetworkSSID
        {
            get 
            {
                return this.GetConnectedWiFiNetworkSSID();
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Awaitable manual update; like an address change, it raises NetworkStatusChanged only if
        /// the connection type differs from the stored one.
        /// </summary>
        public async Task Resfresh()
        {
            await UpdateNetworkInformationInBackground();
        }

        private void UpdateWiFiConnectionStatus()
        {
            try
            {
                // Only connected 802.11 interfaces whose subtype is WiFi count; any exception
                // during the scan is reported as not connected.
                var wifiInterfaces = from i in new NetworkInterfaceList() where i.InterfaceType == NetworkInterfaceType.Wireless80211 select i;

                var activeWiFiConnections = from i in wifiInterfaces
                                            where i.InterfaceState == ConnectState.Connected
                                            && i.InterfaceSubtype == NetworkInterfaceSubType.WiFi
                                            select i;

                if (activeWiFiConnections.Any())
                {
                    this.isWiFiConnected = true;
                }
                else
                {
                    this.isWiFiConnected = false;
                }
            }
            catch
            {
                this.isWiFiConnected = false;
            }
        }

        private void OnNetworkStatusChanged()
        {
            // With no subscribers the Wi-Fi scan is skipped, so isWiFiConnected is not refreshed
            // here.
            if (NetworkStatusChanged != null)
            {
                UpdateWiFiConnectionStatus();

                Nokia.DeviceHub.Common.Tracer.Trace("Wifi " + isWiFiConnected.ToString());

                // The args carry the freshly scanned Wi-Fi flag and the current connection type.
                NetworkStatusChanged(this, new NetworkStatusChangedEventArgs(this.isWiFiConnected, this.InternetInterface));
            }
        }

        private void NetworkAvailabilityChanged(object sender, NetworkNotificationEventArgs e)
        {
            OnNetworkStatusChanged();
        }

        private async void NetworkAddressChanged(object sender, EventArgs e)
        {
            await UpdateNetworkInformationInBackground();
        }

        private Task UpdateNetworkInformationInBackground()
        {
            // Runs on the thread pool; any exception while reading the interface type is
            // swallowed, leaving the stored type unchanged and raising no event.
            return ThreadPool.RunAsync(o =>
            {
                try
                {
                        NetworkInterfaceType networkInfo = NetworkInterface.NetworkInterfaceType;
                        UpdateNetworkInfo(networkInfo);
                }
                catch (Exception)
                {
                }
            }).AsTask();
        }

        private void UpdateNetworkInfo(NetworkInterfaceType info)
        {
            InternetInterfaceType previousInternetConnection = InternetInterface;

            // Wireless80211 maps to WiFi, CDMA or GSM broadband maps to Cellular, and any other
            // type maps to None.
            if (info == NetworkInterfaceType.Wireless80211)
            {
                InternetInterface = InternetInterfaceType.WiFi;
            }
            else if (info == NetworkInterfaceType.MobileBroadbandCdma || info == NetworkInterfaceType.MobileBroadbandGsm)
            {
                InternetInterface = InternetInterfaceType.Cellular;
            }
            else
            {
                InternetInterface = InternetInterfaceType.None;
            }

            // The previous value was captured before the mapping, so the event fires only on a
            // change, e.g. WiFi to Cellular, never WiFi to WiFi.
            if (previousInternetConnection != this.InternetInterface)
            {
                this.OnNetworkStatusChanged();
            }
        }

        private string GetConnectedWiFiNetworkSSID()
        {
            bool wifiEnabled = DeviceNetworkInformation.IsWiFiEnabled;

            string ssid = string.Empty;

            // When Wi-Fi is off the empty string is returned without scanning.
            if (!wifiEnabled)
            {
                return ssid;
            }

            try
            {
                NetworkInterfaceList networkInterfaceList = new NetworkInterfaceList();

                // The list is walked through its enumerator, as the status check above does.
                foreach (NetworkInterfaceInfo networkInterface in networkInterfaceList)
                {
                    if (networkInterface.InterfaceSubtype == NetworkInterfaceSubType.WiFi
                        && networkInterface.InterfaceState == ConnectState.Connected)
                    {
                        // The first connected WiFi-subtype interface wins and its InterfaceName is
                        // returned as the SSID; an exception during the scan yields the empty
                        // string.
                        ssid = networkInterface.InterfaceName;
                        break;
                    }
                }
            }
            catch (Exception)
            {
            }

            return ssid;
        }

        #endregion

    }
}
