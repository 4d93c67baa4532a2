namespace Nokia.Music.Private.Types.PrivatePartials
{
    /// <summary>
    /// Byte-backed, so a value takes one byte. Primary (0) is the default.
    /// </summary>
    public enum EventPriority : byte
    {
        Primary = 0,

        Secondary = 1,
        // Members the callers name that this enum lacked, added after the existing ones.
        High = 2,
        Discardable = 3,
        Normal = Secondary,
        Default = Secondary,
        Debug = 4
    }
}
