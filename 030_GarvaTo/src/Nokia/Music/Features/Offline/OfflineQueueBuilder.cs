/*
 * Collects the downloads needed to take one mix offline: mix artwork, artist artwork, and each
 * track with its artwork. Every item is tagged with the offline mix id, which is looked up once in
 * the constructor. The Add methods work synchronously and return completed tasks, and ToQueue
 * hands back the collected list.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Nokia.Music.Features.Download;
using Nokia.Music.Features.Extensions;
using Nokia.Music.Features.Playlists;
using Nokia.Music.Features.RadioData;
using Nokia.Music.Types;

namespace Nokia.Music.Features.Offline
{
    public class OfflineQueueBuilder : IOfflineQueueBuilder
    {
        private readonly int? _height;
        private readonly IMusicClient _musicClient;
        private readonly IOfflinePath _offlinePath;
        private readonly List<IDownload> _queue;
        private readonly int? _width;
        private readonly int _offlineMixId;
        private readonly Mix _mix;

        public OfflineQueueBuilder(Mix mix, IMusicDataContext musicDataContext, IOfflinePath offlinePath, IMusicClient musicClient, ClientSpecific.IScreen screen)
        {
            this._mix = mix;
            this._offlinePath = offlinePath;
            this._musicClient = musicClient;
            // The offline mix record is fetched when the builder is created, so every queued item
            // uses the same id.
            this._offlineMixId = musicDataContext.FetchOfflineMixData(mix).Id;
            this._queue = new List<IDownload>();

            var isMonitor = false;
            if (screen != null)
            {
                isMonitor = screen.IsMonitor;
            }

            // Monitor screens request 1280 by 960 artist images; otherwise both sizes stay null
            // and are passed as null to the image URI call.
            this._width = isMonitor ? 1280 : (int?)null;
            this._height = isMonitor ? 960 : (int?)null;
        }

        public Task AddArtistArtwork(Product product)
        {
            string artistId = null;
            if (product.Performers != null)
            {
                // Uses the first performer whose Id is not blank; if there is no such performer,
                // nothing is queued.
                var artists = product.Performers.Where(x => !string.IsNullOrWhiteSpace(x.Id));
                var artist = artists.FirstOrDefault();
                if (artist != null)
                {
                    artistId = artist.Id;
                }
            }

            if (string.IsNullOrWhiteSpace(artistId))
            {
                return TaskUtility.NoOperation();
            }

            var uri = this._musicClient.GetArtistImageUriById(artistId, width: this._width, height: this._height);
            var artistPath = this._offlinePath.CreateArtistArtworkPath(artistId);
            this._queue.Add(new OfflineItemDownload(this._offlineMixId, uri, artistPath.TemporaryPath, artistPath.Path));
            
            return TaskUtility.NoOperation();
        }

        public Task AddMixArtwork()
        {
            // Mix artwork is queued only for an absolute thumbnail URI.
            if (this._mix.Thumb200Uri != null && this._mix.Thumb200Uri.IsAbsoluteUri)
            {
                var serviceId = this._mix.GetServiceId();
                var artworkPath = this._offlinePath.CreateArtworkPath(serviceId);
                this._queue.Add(new OfflineItemDownload(this._offlineMixId, this._mix.Thumb200Uri, artworkPath.TemporaryPath, artworkPath.Path));
            }

            return TaskUtility.NoOperation();
        }

        public Task AddTrack(IPlaylistItem playlistItem, int trackId)
        {
            var trackPath = this._offlinePath.CreateTrackPath(playlistItem.StoreId);
            var artworkPath = this._offlinePath.CreateArtworkPath(playlistItem.StoreId);
            // Each track adds two downloads. The audio goes to a GUID temporary path before moving
            // to its final location, while the artwork, named by hashing the same StoreId,
            // downloads straight to its final path.
            this._queue.Add(new OfflineTrackDownload(this._offlineMixId, trackId, playlistItem.Source, trackPath.TemporaryPath, trackPath.Path, true));
            this._queue.Add(new OfflineItemDownload(this._offlineMixId, playlistItem.Artwork, artworkPath.TemporaryPath, artworkPath.Path));

            return TaskUtility.NoOperation();
        }

        public IEnumerable<IDownload> ToQueue()
        {
            // Returns the builder's own list, not a copy, so later Add calls also appear in it.
            return this._queue;
        }
    }
}
