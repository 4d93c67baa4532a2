using System;
using SQLite;

namespace Nokia.Entertainment.Music.Client.Models.MyMusic.Database
{
    /// <summary>
    /// A song of the local library (or, with IsIndexCard, the letter card that heads the songs
    /// sorted under it). Id is the hash of the file path.
    /// </summary>
    internal sealed class MyMusicSong : IMyMusicSong
    {
        // Unique rather than the primary key: an integer primary key becomes the row id, which would order the rows
        // by this hash; the lists read songs by position in the order the (sorted) library was written.
        [Unique]
        public long Id { get; set; }

        [Indexed]
        public string Path { get; set; }

        public string Name { get; set; }

        [Indexed]
        public string Artist { get; set; }

        [Indexed]
        public string Album { get; set; }

        public string Genre { get; set; }

        /// <summary>
        /// The track number on its album.
        /// </summary>
        public uint Index { get; set; }

        /// <summary>
        /// In milliseconds.
        /// </summary>
        public long Duration { get; set; }

        public ushort ReleaseYear { get; set; }

        public bool IsDrm { get; set; }

        public DateTime LastPlayed { get; set; }

        public MyMusicMediaSource MediaSource { get; set; }

        public bool IsIndexCard { get; set; }

        public bool ThumbnailMissing { get; set; }

        [Ignore]
        public int ReadIndex { get; set; }
    }
}
