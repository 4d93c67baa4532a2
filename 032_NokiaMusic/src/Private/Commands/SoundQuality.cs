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
        Clip = 4
    }
}
