namespace Nokia.DeviceHub.Models
{
    /// <summary>
    /// The order matters: Device.UpdateStatus takes the maximum, so Connected ranks highest.
    /// </summary>
    public enum AvailabilityStatusType
    {
        None,
        NotAvailable,
        CouldNotConnect,
        Connecting,
        Available,
        Connected
    }
}
