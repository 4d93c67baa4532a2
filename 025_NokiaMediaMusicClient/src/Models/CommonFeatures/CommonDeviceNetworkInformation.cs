/*
 * Adapts the utilities-layer device network information to the music features' network interface.
 * The wrapped object comes from Kernel_DeviceNetworkInformation and is taken once at construction.
 * Every property reads that object on each access, so values are live rather than a snapshot. Only
 * the connection type is translated between the two enums.
 */
using System;
using Nokia.Media.MusicClient.DependencyInjection;
using Nokia.Music.Features.NetworkInformation;
using Nokia.Music.Types;
using IDeviceNetworkInformation = Nokia.Utilities.Network.IDeviceNetworkInformation;

namespace Nokia.Media.MusicClient.Models.CommonFeatures
{
    public class CommonDeviceNetworkInformation : Nokia.Music.Features.NetworkInformation.IDeviceNetworkInformation
    {
        /// <summary>
        /// Resolved once in the constructor, so later changes to what
        /// Kernel_DeviceNetworkInformation.Get(0) returns are not picked up by this instance.
        /// </summary>
        private IDeviceNetworkInformation _internalDeviceNetworkInformation;

        public CommonDeviceNetworkInformation()
        {
            _internalDeviceNetworkInformation = Kernel_DeviceNetworkInformation.Get(0);
        }

        public string CellularMobileOperator
        {
            get { return _internalDeviceNetworkInformation.CellularMobileOperator; }
        }

        public bool IsCellularDataEnabled
        {
            get { return _internalDeviceNetworkInformation.IsCellularDataEnabled; }
        }

        public bool IsCellularDataRoamingEnabled
        {
            get { return _internalDeviceNetworkInformation.IsCellularDataRoamingEnabled; }
        }

        public bool IsNetworkAvailable
        {
            get { return _internalDeviceNetworkInformation.IsNetworkAvailable; }
        }

        public event Action<bool> IsNetworkAvailableChanged;

        public bool IsWiFiEnabled
        {
            get { return _internalDeviceNetworkInformation.IsWiFiEnabled; }
        }

        public ConnectionType NetworkConnectionType
        {
            get
            {
                // Pass-through (the PC's connection) and cellular map to Wan, Wi-Fi to Wifi. Any
                // other value gives Unknown.
                Utilities.Network.NetworkConnectionType type = _internalDeviceNetworkInformation.NetworkConnectionType;
                // Example: a Cellular reading yields Wan, the same value as PassThrough, so
                // callers cannot tell the two apart from this property.
                switch (type)
                {
                    case Utilities.Network.NetworkConnectionType.PassThrough:
                        return ConnectionType.Wan;
                    case Utilities.Network.NetworkConnectionType.Wifi:
                        return ConnectionType.Wifi;
                    case Utilities.Network.NetworkConnectionType.Cellular:
                        return ConnectionType.Wan;
                    default:
                        return ConnectionType.Unknown;
                }
            }
        }
    }
}
