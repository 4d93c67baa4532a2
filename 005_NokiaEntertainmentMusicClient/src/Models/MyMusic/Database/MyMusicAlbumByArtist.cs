namespace Nokia.Entertainment.Music.Client.Models.MyMusic.Database
{
    /// <summary>
    /// The albums sorted by artist (their own table).
    /// </summary>
    internal sealed class MyMusicAlbumByArtist : MyMusicAlbumBase
    {
    }
}
