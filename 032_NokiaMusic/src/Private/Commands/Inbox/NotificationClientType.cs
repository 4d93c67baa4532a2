namespace Nokia.Music.Private.Commands.Inbox
{
    /// <summary>
    /// Numbering differs from ClientType, where WindowsPhone8 is 2, so don't cast between them.
    /// </summary>
    public enum NotificationClientType
    {
        WindowsPhone8 = 0,
        Windows8 = 1,
        // Members the callers name that this enum lacked, added after the existing ones.
        Sapphire = 2,
        Wppc30 = 3,
        Mobile = 4,
        Android = 5,
    }
}
