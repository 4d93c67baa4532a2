namespace Nokia.Entertainment.Music.Client.Models.MyMusic.Database
{
    /// <summary>
    /// The albums sorted by album name (their own table).
    /// </summary>
    internal sealed class MyMusicAlbumByName : MyMusicAlbumBase
    {
    }
}
