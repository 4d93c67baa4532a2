namespace Nokia.DeviceHub.Discovery.Bluetooth.Implementation
{
    /// <summary>
    /// Converting to different mac address formats
    /// </summary>
    public class BluetoothAddressConverter : IBluetoothAddressConverter
    {
        /// <summary>
        /// converting to system registry format
        /// </summary>
        /// <param name="macAddress">mac address</param>
        /// <returns>mac address in system registry format</returns>
        public string ToSystemRegistryFormat(string macAddress)
        {
            // We need to remove the ":" and parantheses in order to map it
            // to the addresses encountered in the registry enumeration
            var canonicalAddress = macAddress.Replace("(", string.Empty)
                .Replace(")", string.Empty)
                .Replace(":", string.Empty);
            // For example, "(00:11:22:33:44:55)" becomes "001122334455". Every occurrence is
            // removed, not only those at the ends. A null macAddress throws at the first Replace.
            return canonicalAddress;
        }

        /// <summary>
        /// converting to accessory registry format
        /// </summary>
        /// <param name="macAddress">mac address</param>
        /// <returns>mac address in accessory registry format</returns>
        public string ToAccessoryRegistryFormat(string macAddress)
        {
            // Remove the parantheses in order to map it to our encountered
            // addresses present in accessory registry
            var canonicalAddress = macAddress.Replace("(", string.Empty)
                .Replace(")", string.Empty);
            // Colons stay, so "(00:11:22:33:44:55)" becomes "00:11:22:33:44:55". A null macAddress
            // throws here as well.
            return canonicalAddress;
        }
    }
}
