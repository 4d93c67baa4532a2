namespace Nokia.DeviceHub.Models
{
    // Please note that the protocol relies heavily on the fact that
    // we are using enum values of ServiceType in the property names.
    // Thus we need to retain the fixed values even when modifying the enum.
    public enum ServiceType
    {
        /// <summary>
        /// Explicit zero start; the later members rely on this ordering.
        /// </summary>
        eClientDeviceStateChanged = 0,
        eSignalStrengthChanged,
        eAdvertisingDataChanged
    }
}
