// Stand-in for Microsoft.Phone.Net.NetworkInformation.DeviceNetworkInformation (Windows Phone): network
// availability comes from this machine; the stand-in phone is on WiFi with cellular data off.
namespace Microsoft.Phone.Net.NetworkInformation
{
    using System;
    using BclNetworkChange = System.Net.NetworkInformation.NetworkChange;
    using BclNetworkInterface = System.Net.NetworkInformation.NetworkInterface;

    public static class DeviceNetworkInformation
    {
        private static EventHandler<NetworkNotificationEventArgs> networkAvailabilityChanged;

        public static string CellularMobileOperator
        {
            get { return string.Empty; }
        }

        public static bool IsCellularDataEnabled
        {
            get { return false; }
        }

        public static bool IsCellularDataRoamingEnabled
        {
            get { return false; }
        }

        public static bool IsNetworkAvailable
        {
            get { return BclNetworkInterface.GetIsNetworkAvailable(); }
        }

        public static bool IsWiFiEnabled
        {
            get { return true; }
        }

        public static event EventHandler<NetworkNotificationEventArgs> NetworkAvailabilityChanged
        {
            add
            {
                if (networkAvailabilityChanged == null)
                {
                    BclNetworkChange.NetworkAvailabilityChanged += OnMachineNetworkChanged;
                }

                networkAvailabilityChanged += value;
            }

            remove
            {
                networkAvailabilityChanged -= value;
                if (networkAvailabilityChanged == null)
                {
                    BclNetworkChange.NetworkAvailabilityChanged -= OnMachineNetworkChanged;
                }
            }
        }

        private static void OnMachineNetworkChanged(object sender, System.Net.NetworkInformation.NetworkAvailabilityEventArgs e)
        {
            var handler = networkAvailabilityChanged;
            if (handler != null)
            {
                handler(null, new NetworkNotificationEventArgs());
            }
        }
    }
}
