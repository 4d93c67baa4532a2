namespace Nokia.Entertainment.Music.Client.Models.MyMusic.Database
{
    /// <summary>
    /// A group header of its list (its own table).
    /// </summary>
    internal sealed class MyMusicSongGroup : MyMusicGroupBase
    {
    }
}
