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
        Star,
        // Members the callers name that this enum lacked, added after the existing ones.
        Bell = 4,
        Bolt = 5,
        None = 6,
        XmasTree = 7
    }
}
