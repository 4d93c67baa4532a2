namespace Nokia.Entertainment.Music.Client.Models.MyMusic.Database
{
    /// <summary>
    /// The albums sorted by genre (their own table).
    /// </summary>
    internal sealed class MyMusicAlbumByGenre : MyMusicAlbumBase
    {
    }
}
