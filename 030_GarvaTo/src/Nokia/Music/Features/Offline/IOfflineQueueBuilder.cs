/*
 * Adds artist artwork, mix artwork and tracks asynchronously, then hands back the gathered
 * IDownload items through ToQueue.
 */
using Nokia.Music.Features.Download;
using Nokia.Music.Features.Playlists;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Nokia.Music.Features.Offline
{
    public interface IOfflineQueueBuilder
    {
        Task AddArtistArtwork(Nokia.Music.Types.Product product);
        Task AddMixArtwork();
        Task AddTrack(IPlaylistItem playlistItem, int trackId);
        IEnumerable<IDownload> ToQueue();
    }
}
