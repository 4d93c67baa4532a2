namespace Nokia.DeviceHub.Discovery.Bluetooth
{
    /// <summary>
    /// One address has one string form for the system registry and another for the accessory
    /// registry. Convert with the method that matches the registry being queried.
    /// </summary>
    public interface IBluetoothAddressConverter
    {
        /// <summary>
        /// Converts given mac address to registry format that is used by the system.
        /// </summary>
        /// <returns>Mac address as recognized by system.</returns>
        /// <param name="macAddress">Mac address to convert.</param>
        string ToSystemRegistryFormat(string macAddress);
        /// <summary>
        /// Converts given mac address to registry format that is used by the accessory.
        /// </summary>
        /// <returns>Mac address as recognized by application.</returns>
        /// <param name="macAddress">Mac address to convert.</param>
        string ToAccessoryRegistryFormat(string macAddress);
    }
}
