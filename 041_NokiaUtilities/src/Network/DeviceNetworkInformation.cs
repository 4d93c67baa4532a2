namespace Nokia.Utilities.Network
{
    using System;
    using System.Threading.Tasks;
    using PhoneNetwork = Microsoft.Phone.Net.NetworkInformation.DeviceNetworkInformation;
    using PhoneInterface = Microsoft.Phone.Net.NetworkInformation.NetworkInterface;
    using PhoneInterfaceType = Microsoft.Phone.Net.NetworkInformation.NetworkInterfaceType;

    /// <summary>
    /// The phone's network state, read from the platform's network information, with a change event that
    /// fires when the kind of connection in use changes.
    /// </summary>
    public sealed class DeviceNetworkInformation : IDeviceNetworkInformation
    {
        private NetworkConnectionType lastConnectionType;

        public DeviceNetworkInformation()
        {
            this.lastConnectionType = this.NetworkConnectionType;
            PhoneNetwork.NetworkAvailabilityChanged += this.OnNetworkAvailabilityChanged;
        }

        public event NetworkConnectionTypeDelegate NetworkConnectionTypeChanged;

        public string CellularMobileOperator
        {
            get { return PhoneNetwork.CellularMobileOperator; }
        }

        public bool IsCellularDataEnabled
        {
            get { return PhoneNetwork.IsCellularDataEnabled; }
        }

        public bool IsCellularDataRoamingEnabled
        {
            get { return PhoneNetwork.IsCellularDataRoamingEnabled; }
        }

        public bool IsNetworkAvailable
        {
            get { return PhoneNetwork.IsNetworkAvailable; }
        }

        public bool IsWiFiEnabled
        {
            get { return PhoneNetwork.IsWiFiEnabled; }
        }

        public NetworkConnectionType NetworkConnectionType
        {
            get
            {
                if (!PhoneNetwork.IsNetworkAvailable)
                {
                    return NetworkConnectionType.Unknown;
                }

                switch (PhoneInterface.NetworkInterfaceType)
                {
                    case PhoneInterfaceType.Wireless80211:
                        return NetworkConnectionType.Wifi;
                    case PhoneInterfaceType.MobileBroadbandGsm:
                    case PhoneInterfaceType.MobileBroadbandCdma:
                        return NetworkConnectionType.Cellular;
                    case PhoneInterfaceType.Ethernet:
                        // A phone on a desktop connection reaches the network through the PC.
                        return NetworkConnectionType.PassThrough;
                    default:
                        return NetworkConnectionType.Unknown;
                }
            }
        }

        public void PerformOnlineOperation(VoidDelegate whenOnline = null, VoidDelegate whenOffline = null)
        {
            var operation = this.IsNetworkAvailable ? whenOnline : whenOffline;
            if (operation != null)
            {
                operation();
            }
        }

        public Task PerformOnlineOperationAsync(Func<Task> whenOnline = null, Func<Task> whenOffline = null)
        {
            var operation = this.IsNetworkAvailable ? whenOnline : whenOffline;
            return operation != null ? operation() : Task.FromResult(true);
        }

        private void OnNetworkAvailabilityChanged(object sender, EventArgs e)
        {
            var current = this.NetworkConnectionType;
            if (current == this.lastConnectionType)
            {
                return;
            }

            this.lastConnectionType = current;
            var handler = this.NetworkConnectionTypeChanged;
            if (handler != null)
            {
                handler(current);
            }
        }
    }
}
