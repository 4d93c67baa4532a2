namespace Nokia.DeviceHub.Service
{
    /// <summary>
    /// Callbacks are keyed by MAC address string, not by device object.
    /// </summary>
    public interface IDevicePairedCallback
    {
        /// <summary>
        /// Called when device has been paired with terminal
        /// </summary>
        void DevicePaired(string macAddress, PairingStatus status);

        /// <summary>
        /// Called when a device which asks PINCODE is found
        /// </summary>
        void PinCodeRequested(string macAddress);

        /// <summary>
        /// Called when a device which asks Confirm PINCODE code
        /// </summary>
        void PinMatchRequested(string macAddress, string pinCode);
    }
}
