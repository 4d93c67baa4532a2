/*
 * Collects the download jobs needed to take one mix offline into a list that ToQueue returns. The
 * constructor looks up the offline mix record id once, and every queued job carries that id and
 * the Mix target. The Add methods only append to the list and return a no-op task, so no
 * downloading happens here; callers add items first and then read the queue. Destination paths
 * come from IOfflinePath, and the artist image size requested depends on whether the screen
 * reports being a monitor.
 */
namespace GarvaTo.Features.Offline
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using ClientSpecific;
    using Download;
    using Extensions;
    using Playlists.Types;
    using RadioData;
    using Types;
    using Nokia.Music;
    using Nokia.Music.Types;
    using GarvaTo.Features.Playlists.Types;

    public class OfflineQueueBuilder : IOfflineQueueBuilder
    {
        private const int Width = 1280;
        private const int Height = 960;
        private readonly int? _height;
        private readonly IMusicClient _musicClient;
        private readonly IOfflinePath _offlinePath;
        private readonly IImageResolutionModel _imageResolutionModel;
        private readonly List<IDownload> _queue;
        private readonly int? _width;
        private readonly int _offlineMixId;
        private readonly Mix _mix;

        public OfflineQueueBuilder(Mix mix, IMusicDataContext musicDataContext, IOfflinePath offlinePath, IMusicClient musicClient, IScreen screen, IImageResolutionModel imageResolutionModel)
        {
            _mix = mix;
            _offlinePath = offlinePath;
            _musicClient = musicClient;
            _imageResolutionModel = imageResolutionModel;

            _offlineMixId = musicDataContext.FetchOfflineMixData(mix).Id;
            _queue = new List<IDownload>();
            bool isMonitor = false;
            if( screen != null )
            {
                isMonitor = screen.IsMonitor;
            }
            // A fixed 1280x960 size is requested only when the screen is a monitor. When the
            // screen is null or is not a monitor, both values stay null.
            _width = isMonitor == true ? Width : (int?)null;
            _height = isMonitor == true ? Height : (int?)null;
            
        }

        public Task AddArtistArtwork(Product product)
        {
            string artistId = null;
            if (product.Performers != null)
            {
                // Takes the first performer with a non-blank id. When there are no performers, or
                // none has an id, nothing is queued.
                Artist first = product.Performers.
                        Where(x => !string.IsNullOrWhiteSpace(x.Id)).
                        FirstOrDefault();

                if (first != null)
                {
                    artistId = first.Id;
                }
            }

            if (string.IsNullOrWhiteSpace(artistId))
            {
                return TaskUtility.NoOperation();
            }

            var serviceUri = _musicClient.GetArtistImageUriById(artistId, _width, _height);

            // No temporary path is given for artwork, so this job's temporary and final paths are
            // the same file.
            var artistpath = _offlinePath.CreateArtistArtworkPath(artistId);

            _queue.Add(new OfflineItemDownload(
                _offlineMixId,
                serviceUri,
                artistpath.TemporaryPath,
                artistpath.Path,
                target: OfflineDownloadTarget.Mix));

            return TaskUtility.NoOperation();
        }

        public Task AddMixArtwork()
        {
            Uri resolvedUri = _imageResolutionModel.GetSceenDependentUri(_mix.ThumbnailSet);

            if (resolvedUri != null)
            {
                // Only absolute URIs whose scheme is not "file" (compared case-insensitively) are
                // queued. Relative URIs and local file URIs are skipped.
                if (resolvedUri.IsAbsoluteUri && resolvedUri.Scheme.ToLower() != "file")
                {
                    string serviceId = _mix.GetServiceId();
                    var path = _offlinePath.CreateArtworkPath(serviceId);
                    if (resolvedUri.ToString() != "file://dummy.jpg/")
                    {
                        _queue.Add(new OfflineItemDownload(
                            _offlineMixId,
                            resolvedUri,
                            path.TemporaryPath,
                            path.Path,
                            target: OfflineDownloadTarget.Mix));
                    }
                }
            }

            return TaskUtility.NoOperation();
        }

        public Task AddTrack(IPlaylistItem playlistItem, int trackId)
        {
            // Each track adds two jobs: the audio from the item's Source, with a unique temporary
            // path, and its artwork. Both are keyed by the same store id.
            var trackpath = _offlinePath.CreateTrackPath(playlistItem.StoreId);
            var artworkpath = _offlinePath.CreateArtworkPath(playlistItem.StoreId);

            _queue.Add(new OfflineTrackDownload(
                _offlineMixId,
                trackId,
                playlistItem.Source,
                trackpath.TemporaryPath,
                trackpath.Path,
                target: OfflineDownloadTarget.Mix));

            _queue.Add(new OfflineItemDownload(
                _offlineMixId,
                playlistItem.Artwork,
                artworkpath.TemporaryPath,
                artworkpath.Path,
                target: OfflineDownloadTarget.Mix));

            return TaskUtility.NoOperation();
        }

        /// <summary>
        /// Returns the live list rather than a copy, so items added after this call also appear
        /// through it.
        /// </summary>
        public IEnumerable<IDownload> ToQueue()
        {
            return _queue;
        }
    }
}
