using System;

namespace Nokia.Music.Types
{
    /// <summary>
    /// Flags allow combined categories, e.g. Album | Single = 6. Unknown (0) means none.
    /// </summary>
    [Flags]
    public enum Category
    {
        Unknown = 0,
        Artist = 1,
        Album = 2,
        Single = 4,
        Track = 8,
        RadioStation = 16,
        // Members the callers name that this enum lacked, added after the existing ones.
        Mix = 32,
        CuratedMix = 64,
        Song = 128,
        Box = 256,
        Ep = 512,
        Playlist = 1024
    }
}
