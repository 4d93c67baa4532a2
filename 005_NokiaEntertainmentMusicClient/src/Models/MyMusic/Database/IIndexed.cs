namespace Nokia.Entertainment.Music.Client.Models.MyMusic.Database
{
    /// <summary>
    /// An item read from a position of a database list; ReadIndex is that position, so virtualised
    /// lists can find an item's index without searching.
    /// </summary>
    internal interface IIndexed
    {
        int ReadIndex { get; }
    }
}
