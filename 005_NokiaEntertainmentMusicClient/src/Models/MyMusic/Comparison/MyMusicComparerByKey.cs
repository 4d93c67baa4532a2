using Nokia.Entertainment.Music.Client.Models.MyMusic.Database;

namespace Nokia.Entertainment.Music.Client.Models.MyMusic.Comparison
{
    /// <summary>
    /// Group headers by their key alone ('#' first, then a-z).
    /// </summary>
    internal sealed class MyMusicComparerByKey : MyMusicComparerBase, System.Collections.Generic.IComparer<MyMusicSongGroup>
    {
        public override string GetKey(IMyMusicComparable comparable)
        {
            var group = comparable as MyMusicGroupBase;
            return group != null ? group.Key : GetKeyFromName(comparable.Album);
        }

        public int Compare(MyMusicSongGroup x, MyMusicSongGroup y)
        {
            return Compare((IMyMusicComparable)x, y);
        }

        protected override int CompareEntries(IMyMusicComparable x, IMyMusicComparable y)
        {
            return 0;
        }
    }
}
