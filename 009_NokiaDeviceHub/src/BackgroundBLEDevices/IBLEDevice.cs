namespace Nokia.DeviceHub.BackgroundBLEDevices
{
    using System;
    using System.Threading.Tasks;

    /// <summary>
    /// Object used to communicate with dHub device, but with no UI related.
    /// </summary>
    internal interface IBLEDevice
    {
        /// <summary>
        /// Gets Bluetooth Address of the device
        /// </summary>
        string BluetoothAddress { get; }

        /// <summary>
        /// Gives a possibility of a client to connect to the device.
        /// </summary>
        /// <param name="entryPoint">Name of the background task class</param>
        /// <returns>True if connection to device is successful, false otherwise.</returns>
        Task<bool> RegisterConnectionTask(string entryPoint);

        /// <summary>
        /// Reads data from the bothands of the device.
        /// </summary>
        /// <param name="serviceId">Service GUID</param>
        /// <param name="characteristic">Characteristic GUID</param>
        /// <returns>Byte array of data read or null if read fails</returns>
        Task<byte[]> ReadBytesAsync(Guid serviceId, Guid characteristic);

        /// <summary>
        /// Writes data to the bothands of the device.
        /// </summary>
        /// <param name="val">Byte array of data</param>
        /// <param name="service">Service GUID</param>
        /// <param name="characteristic">Characteristic GUID</param>
        /// <returns>True if write was successful, false otherwise.</returns>
        Task<bool> WriteBytesAsync(byte[] val, Guid service, Guid characteristic);

        /// <summary>
        /// Writed data to the bothands of the device.
        /// </summary>
        /// <param name="val">Byte to write</param>
        /// <param name="service">Service GUID</param>
        /// <param name="characteristic">Characteristic GUID</param>
        /// <returns>True if write was successful, false otherwise.</returns>
        Task<bool> WriteByteAsync(byte val, Guid service, Guid characteristic);

        /// <summary>
        /// Enables reception of notification of value changed through plausible background task.
        /// </summary>
        /// <param name="serviceId">Service GUID</param>
        /// <param name="characteristic">Characteristic GUID</param>
        /// <returns>True if enabling is successful, false otherwise.</returns>
        Task<bool> EnableNotifyAsync(Guid serviceId, Guid characteristic);
    }
}
