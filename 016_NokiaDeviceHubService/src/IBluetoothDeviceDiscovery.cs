namespace Nokia.DeviceHub.Service
{
    using Nokia.DeviceHub.Models;
    using Nokia_DeviceHub_AppRpcServer;
    using System;

    /// <summary>
    /// Bluetooth device discovery interface
    /// </summary>
    public interface IBluetoothDeviceDiscovery : IDisposable
    {
        /// <summary>
        /// discovering state
        /// </summary>
        bool IsDiscovering { get; }

        /// <summary>
        /// discoverable state
        /// </summary>
        bool IsDiscoverable { get; }

        /// <summary>
        /// Radio state reported by the Bluetooth service; PairingHelper fails an ongoing pairing
        /// for any state other than powering on.
        /// </summary>
        RADIO_STATE BluetoothState { get; }

        /// <summary>
        /// Start discovering
        /// </summary>
        /// <param name="deviceFoundCallback">device found callback</param>
        /// <returns>true if successful, false otherwise</returns>
        bool StartDiscovery(IDeviceFoundCallback deviceFoundCallback);

        /// <summary>
        /// Stop discovering
        /// </summary>
        void StopDiscovery();

        /// <summary>
        /// Service started
        /// </summary>
        void ServiceStarted();
    }
}
