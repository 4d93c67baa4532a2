namespace Nokia.Entertainment.Music.Client.Models.MyMusic.Comparison
{
    /// <summary>
    /// Albums grouped by genre, each genre's albums by artist then name.
    /// </summary>
    internal sealed class MyMusicComparerByGenre : MyMusicComparerBase
    {
        public override string GetKey(IMyMusicComparable comparable)
        {
            return comparable.Genre ?? string.Empty;
        }

        protected override int CompareEntries(IMyMusicComparable x, IMyMusicComparable y)
        {
            int result = CompareText(x.Artist, y.Artist);
            return result != 0 ? result : CompareText(x.Album, y.Album);
        }
    }
}
