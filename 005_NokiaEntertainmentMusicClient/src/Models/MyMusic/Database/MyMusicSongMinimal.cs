using SQLite;
using Nokia.Entertainment.Music.Client.Models.MyMusic.Comparison;

namespace Nokia.Entertainment.Music.Client.Models.MyMusic.Database
{
    /// <summary>
    /// The columns of a song the song list shows, read one row at a time as the list scrolls.
    /// </summary>
    internal sealed class MyMusicSongMinimal : IIndexed, IMyMusicComparable
    {
        public long Id { get; set; }

        public string Name { get; set; }

        public string Artist { get; set; }

        public string Album { get; set; }

        public string Genre { get; set; }

        public ushort ReleaseYear { get; set; }

        public bool IsIndexCard { get; set; }

        [Ignore]
        public int ReadIndex { get; set; }
    }
}
