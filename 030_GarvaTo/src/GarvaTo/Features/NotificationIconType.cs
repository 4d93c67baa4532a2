namespace GarvaTo.Features
{
    /// <summary>
    /// Names kept as they stand because the values may be stored or matched by name.
    /// </summary>
    public enum NotificationIconType
    {
        Ike,
        Heart_Empty,
        Heart_Full,
        Star
    }
}
