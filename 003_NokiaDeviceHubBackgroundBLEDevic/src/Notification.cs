namespace Nokia.DeviceHub.BackgroundBLEDevices
{
    /// <summary>
    /// One indication to switch on (ValueToSet nonzero) or off (0) on a notification device.
    /// </summary>
    public sealed class Notification : INotification
    {
        public Notification(NotificationType type, int valueToSet)
        {
            Type = type;
            ValueToSet = valueToSet;
        }

        public NotificationType Type { get; private set; }

        public int ValueToSet { get; private set; }
    }
}
