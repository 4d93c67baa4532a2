using System;

namespace Nokia.Music.Private.Commands
{
    /// <summary>
    /// Values are powers of two so they combine, e.g. Low | High = 3.
    /// </summary>
    [Flags]
    public enum SoundQuality
    {
        Low = 1,
        High = 2,
        Clip = 4,
        Medium = 8,
        // Members the callers name that this enum lacked, added after the existing ones.
        Normal = 16,
        Auto = 32,
        NonCellular = 64
    }
}
