namespace Nokia.Music.Private.Types.PrivatePartials
{
    /// <summary>
    /// Byte-backed, so a value takes one byte. Primary (0) is the default.
    /// </summary>
    public enum EventPriority : byte
    {
        Primary = 0,

        Secondary = 1,
        // Names the callers use, on the two levels the batcher knows: a high-priority event goes out at
        // once with the queue; the others wait in the queue (trimmed from its tail when it overflows).
        High = Primary,
        Discardable = Secondary,
        Normal = Secondary,
        Default = Secondary,
        Debug = Secondary
    }
}
