namespace Nokia.Entertainment.Music.Client.Models.MyMusic.Database
{
    /// <summary>
    /// An album the user played lately (read from the songs' LastPlayed); its songs are read
    /// when it is played.
    /// </summary>
    internal sealed class MyMusicRecentAlbum : MyMusicAlbumBase, IMyMusicRecentAlbum
    {
    }
}
