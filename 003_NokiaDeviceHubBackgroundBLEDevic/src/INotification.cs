namespace Nokia.DeviceHub.BackgroundBLEDevices
{
    /// <summary>
    /// One indication to set on a device: its type and the value to write (0 = off).
    /// </summary>
    public interface INotification
    {
        NotificationType Type { get; }

        int ValueToSet { get; }
    }
}
