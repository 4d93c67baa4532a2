namespace Nokia.Entertainment.Music.Client.Models.MyMusic.Comparison
{
    /// <summary>
    /// Albums grouped by artist (artists A-Z), each artist's albums by name.
    /// </summary>
    internal sealed class MyMusicComparerByArtist : MyMusicComparerBase
    {
        public override string GetKey(IMyMusicComparable comparable)
        {
            return comparable.Artist ?? string.Empty;
        }

        protected override int CompareEntries(IMyMusicComparable x, IMyMusicComparable y)
        {
            return CompareText(x.Album, y.Album);
        }
    }
}
