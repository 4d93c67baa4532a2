namespace Nokia.Device.Utilities.Data
{
    /// <summary>Identity of the phone: its serial number (IMEI).</summary>
    internal class DeviceData
    {
        internal string IMEI { get; set; }

        /// <summary>True when the serial number was read (15 digits).</summary>
        internal bool HasValidData()
        {
            return !string.IsNullOrEmpty(IMEI) && IMEI.Length == 15;
        }
    }
}
