namespace Nokia.Entertainment.Music.Client.Models.MyMusic.Comparison
{
    /// <summary>
    /// Albums A-Z in letter groups: by album name, then artist.
    /// </summary>
    internal sealed class MyMusicComparerByAlbum : MyMusicComparerBase
    {
        public override string GetKey(IMyMusicComparable comparable)
        {
            return GetKeyFromName(comparable.Album);
        }

        protected override int CompareEntries(IMyMusicComparable x, IMyMusicComparable y)
        {
            int result = CompareText(x.Album, y.Album);
            return result != 0 ? result : CompareText(x.Artist, y.Artist);
        }
    }
}
