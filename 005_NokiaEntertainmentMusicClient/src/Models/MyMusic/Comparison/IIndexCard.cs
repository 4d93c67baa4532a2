namespace Nokia.Entertainment.Music.Client.Models.MyMusic.Comparison
{
    /// <summary>
    /// An entry of a sorted My Music list that may be an index card (the letter or group header
    /// shown before the entries it groups) rather than a song or album.
    /// </summary>
    public interface IIndexCard
    {
        bool IsIndexCard { get; }
    }
}
