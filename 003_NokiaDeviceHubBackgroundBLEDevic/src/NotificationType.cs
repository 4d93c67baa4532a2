namespace Nokia.DeviceHub.BackgroundBLEDevices
{
    /// <summary>
    /// Kinds of indication the background notifier writes to a notification device.
    /// </summary>
    public enum NotificationType
    {
        MissedCall,
        ApplicationNotification
    }
}
