using Nokia.DeviceHub.Models;
using System;

namespace Nokia.DeviceHub.Service
{
    /// <summary>
    /// Bluetooth connection interface
    /// </summary>
    public interface IBluetoothConnection : IDisposable
    {
        /// <summary>
        /// current connection status
        /// </summary>
        ConnectionStateType Status { get; }

        /// <summary>
        /// Current connection status's device
        /// </summary>
        IDevice ConnectingDevice { get; }

        /// <summary>
        /// Connect to bluetooth device
        /// </summary>
        /// <param name="device">target bluetooth device</param>
        /// <returns>connect operation status</returns>
        bool Connect(IDevice device);

        /// <summary>
        /// Disconnect from bluetooth device
        /// </summary>
        /// <param name="device">target bluetooth device</param>
        /// <returns>disconnect operation status</returns>
        bool Disconnect(IDevice device);

        /// <summary>
        /// Set bluetooth connection event callback
        /// </summary>
        /// <param name="callback">bluetooth connection callback</param>
        void SetCallback(IDeviceConnectionCallback callback);
    }
}
