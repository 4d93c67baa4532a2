/*
 * Collects artist artwork, mix artwork and tracks through asynchronous Add calls. ToQueue returns
 * what was gathered as a sequence of IDownload items.
 */
using System.Collections.Generic;
using GarvaTo.Features.Download;
using GarvaTo.Features.Playlists.Types;
using Nokia.Music.Types;
using System.Threading.Tasks;

namespace GarvaTo.Features.Offline
{
    public interface IOfflineQueueBuilder
    {
        Task AddArtistArtwork(Product product);
        Task AddMixArtwork();
        Task AddTrack(IPlaylistItem playlistItem, int trackId);
        IEnumerable<IDownload> ToQueue();
    }
}
