namespace Nokia.Music.Private.Types.Payments
{
    /// <summary>
    /// Which purchase flow a subscription is acquired in (sent as "flow").
    /// </summary>
    public enum Flow
    {
        Normal
    }
}
