namespace Nokia.Entertainment.Music.Client.Models.MyMusic.Database
{
    /// <summary>
    /// My Music album by genre group
    /// </summary>
    internal sealed class MyMusicAlbumByGenreGroup : MyMusicGroupBase
    {
    }
}
