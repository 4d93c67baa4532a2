/*
 * Exposes recent albums as an observable collection with a HasAlbums flag, and prepares one album
 * for playback asynchronously; setup comes from IInitialisable.
 */
using System.Threading.Tasks;
using Nokia.Entertainment.Music.Client.Models.MyMusic.Database;
using Nokia.Music.Features.Utilities;
using Nokia.Music.Features.Utilities.Collections;

namespace Nokia.Entertainment.Music.Client.Models.MyMusic.Recent
{
    internal interface IMyRecentMusic : IInitialisable
    {
        OptimisedObservableCollection<IMyMusicRecentAlbum> RecentAlbums { get; }

        bool HasAlbums { get; }

        Task PopulateForPlaybackAsync(MyMusicRecentAlbum recentAlbum);
    }
}
