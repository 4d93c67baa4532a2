using System;
using System.Threading.Tasks;

namespace Nokia.DeviceHub.AppBLEDevices
{
    /// <summary>
    /// Contain the basic description of a BT device with BLE technology enabled.
    /// </summary>
    public interface IBLEDevice : IDisposable
    {
        /// <summary>
        /// Gets Bluetooth Address of the device.
        /// </summary>
        string BluetoothAddress { get; }

        /// <summary>
        /// Indicator on whether the device is connected.
        /// </summary>
        bool IsConnected { get; }

        /// <summary>
        /// Gives a possibility of a client to connect to the device.
        /// </summary>
        /// <param name="entryPoint">Name of the background task class.</param>
        /// <returns>True if connection is successful, false otherwise.</returns>
        Task<bool> RegisterConnectionTask(string entryPoint);

        /// <summary>
        /// Reads data from the bothands of the device.
        /// </summary>
        /// <param name="serviceId">Service GUID.</param>
        /// <param name="characteristic">Characteristic GUID.</param>
        /// <returns>Byte array of data read or null if read fails.</returns>
        Task<byte[]> ReadBytesAsync(Guid serviceId, Guid characteristic);

        /// <summary>
        /// Writes data to the bothands of the device.
        /// </summary>
        /// <param name="val">Byte array of data.</param>
        /// <param name="service">Service GUID.</param>
        /// <param name="characteristic">Characteristic GUID.</param>
        /// <returns>True if write succeeded, false otherwise.</returns>
        Task<bool> WriteBytesAsync(byte[] val, Guid service, Guid characteristic);

        /// <summary>
        /// Writes data to the bothands of the device.
        /// </summary>
        /// <param name="val">Byte to write.</param>
        /// <param name="service">Service GUID.</param>
        /// <param name="characteristic">Characteristic GUID.</param>
        /// <returns>True if write succeeded, false otherwise.</returns>
        Task<bool> WriteByteAsync(byte val, Guid service, Guid characteristic);

        /// <summary>
        /// Enables reception of notification of value changed through plausible background task. 
        /// </summary>
        /// <param name="serviceId">Service Guid.</param>
        /// <param name="characteristic">Characteristic Guid.</param>
        /// <returns>True if enabling succeeded.</returns>
        Task<bool> EnableNotifyAsync(Guid serviceId, Guid characteristic);

        /// <summary>
        /// Will register background task for property changed event. Background task and property
        /// have to be registered at startup of the appliation.
        /// </summary>
        /// <param name="service">Service id.</param>
        /// <param name="characteristic">Characteristic id.</param>
        /// <param name="propertyName">Registered property name.</param>
        /// <returns>True if operation succeeded.</returns>
        Task<bool> RegisterForPropertyChanged(Guid service, Guid characteristic, string propertyName);

        /// <summary>
        /// Unregister for property changed.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        /// <returns>True if operation succeeded.</returns>
        bool UnregisterForPropertyChanged(string propertyName);
    }
}
