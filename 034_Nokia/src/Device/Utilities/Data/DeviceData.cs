namespace Nokia.Device.Utilities.Data
{
    /// <summary>Identity of the phone: its serial number (IMEI).</summary>
    internal class DeviceData
    {
        internal string IMEI { get; set; }
    }
}
