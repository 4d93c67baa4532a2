using Nokia.Entertainment.Music.Client.Models.MyMusic.Comparison;
using SQLite;

namespace Nokia.Entertainment.Music.Client.Models.MyMusic.Database
{
    /// <summary>
    /// A group header of a sorted list (a letter, an artist or a genre). Key is what the list's
    /// comparer derives from its entries; the group compares as the entries it heads (Key stands
    /// for album, artist and genre). IsActive is false for a letter with no entries.
    /// </summary>
    internal abstract class MyMusicGroupBase : IIndexed, IMyMusicComparable
    {
        [PrimaryKey]
        public string Key { get; set; }

        public bool IsActive { get; set; }

        [Ignore]
        public int ReadIndex { get; set; }

        [Ignore]
        public string Album
        {
            get { return Key; }
        }

        [Ignore]
        public string Artist
        {
            get { return Key; }
        }

        [Ignore]
        public string Genre
        {
            get { return Key; }
        }

        [Ignore]
        public bool IsIndexCard
        {
            get { return true; }
        }
    }
}
