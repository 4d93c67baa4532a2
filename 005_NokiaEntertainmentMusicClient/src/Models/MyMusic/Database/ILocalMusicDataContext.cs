using Nokia.Music.Features.Utilities;

namespace Nokia.Entertainment.Music.Client.Models.MyMusic.Database
{
    /// <summary>
    /// The local library database as start-up sees it: opened (and its tables made) once.
    /// </summary>
    internal interface ILocalMusicDataContext : IInitialisable
    {
    }
}
