namespace Nokia.Music.Private.Commands.Inbox
{
    /// <summary>
    /// Numbering differs from ClientType, where WindowsPhone8 is 2, so don't cast between them.
    /// </summary>
    public enum NotificationClientType
    {
        WindowsPhone8 = 0,
        Windows8 = 1,
    }
}
