/*
 * Keeps a music library's offline media on disk: it creates the media folders, turns songs into
 * queued track and artwork downloads, retries or clears those downloads, and deletes files that no
 * song refers to any more. A download request first asks the music client for high-quality media
 * links. BuildDownloadQueueAsync turns the links into track, album packshot and artist image
 * downloads, and the optional downloader receives them. The list of song ids already requested is
 * shared by Download, RetryDownload, Remove and RemoveFailedSong, and it is what stops the same
 * songs from being requested twice.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using GarvaTo.Features.Download;
using GarvaTo.Features.Extensions;
using GarvaTo.Features.ClientSpecific;
using GarvaTo.Features.Library.Types;
using GarvaTo.Features.Offline;
using GarvaTo.Features.Utilities;
using GarvaTo.Features.Utilities.Logging;
using Nokia.Music.Private.Commands;
using Nokia.Music.Private.Types.Media;
using Nokia.Music;

namespace GarvaTo.Features.Library
{
    public class MediaManager : InitialisableLockBase, IMediaManager
    {
        /// <summary>
        /// Each folder is relative to the offline root and is resolved through
        /// _offlinePath.CreatePath. Track files are named by song id and packshot files by album
        /// id, so a name plus its folder locates each file.
        /// </summary>
        public const string TrackDirectory = "media/songs/";
        private const string PackshotDirectory = "media/packshots/";
        public const string TilesDirectory = "media/tiles/";
        /// <summary>
        /// The temp folders are the TemporaryPath side of each download's PathInfo, so they hold
        /// files whose download has not finished.
        /// </summary>
        private const string TempTrackDirectory = "media/tempsongs/";
        private const string TempPackshotDirectory = "media/temppackshots/";
        private const int AlbumGroupTagPosition = 1;

        private readonly IMusicClient _musicClient;
        private readonly IFileOperations _fileOps;

        /// <summary>
        /// Each method checks this before use. Without it, Download still builds a queue and
        /// reports success, but nothing is queued, and RetryDownload reports failure.
        /// </summary>
        private readonly IDownloader _downloader; // may be null
        private readonly IOfflinePath _offlinePath;
        private readonly ILibrarianDownloadingAlbumListener _downloadAlbumListener;
        private readonly ILibrarianDownloadingSongListener _downloadSongListener;

        /// <summary>
        /// Song ids are added before their media links are fetched. They are removed again if the
        /// links request fails, or when Remove or RemoveFailedSong runs for that song.
        /// </summary>
        private List<string> _downloadedEntities = new List<string>();

        public MediaManager(IMusicClient musicClient, IFileOperations fileOps, IOfflinePath offlinePath, IDispatcher dispatcher, IDownloader downloader = null, ILibrarianDownloadingSongListener downloadSongListener = null, ILibrarianDownloadingAlbumListener downloadAlbumListener = null) : base(dispatcher)
        {
            _musicClient = musicClient;
            _fileOps = fileOps;
            _downloader = downloader;
            _offlinePath = offlinePath;
            _downloadAlbumListener = downloadAlbumListener;
            _downloadSongListener = downloadSongListener;
        }

        /// <summary>
        /// Listeners are registered only when both the downloader and that listener are present.
        /// The five folders are then created, so later path lookups and listings find them.
        /// </summary>
        protected override async Task<bool> InitialiseCore()
        {
            if (_downloader != null && _downloadSongListener != null)
                _downloader.RegisterDownloadListener(_downloadSongListener);

            if (_downloader != null && _downloadAlbumListener != null)
                _downloader.RegisterDownloadListener(_downloadAlbumListener);

            // Create the media folders if they don't already exist.
            await _fileOps.CreateDirectoryIfDoesntExistAsync(_offlinePath.CreatePath(TrackDirectory).Path);
            await _fileOps.CreateDirectoryIfDoesntExistAsync(_offlinePath.CreatePath(PackshotDirectory).Path);
            await _fileOps.CreateDirectoryIfDoesntExistAsync(_offlinePath.CreatePath(TempTrackDirectory).Path);
            await _fileOps.CreateDirectoryIfDoesntExistAsync(_offlinePath.CreatePath(TempPackshotDirectory).Path);
            await _fileOps.CreateDirectoryIfDoesntExistAsync(_offlinePath.CreatePath(TilesDirectory).Path);

            return true;
        }

        /// <summary>
        /// Only ids not already in _downloadedEntities are requested. For songs "1" and "2" with
        /// "1" already recorded, links are fetched for "2" alone. If every id is recorded, the
        /// outcome has Succeeded and Duplicates set and no queue.
        /// </summary>
        public async Task<MediaManagerDownloadOutcome> Download(string groupTag, params ISong[] songs)
        {
            var ids = songs.Select(s => s.Id).ToArray();

            var uniqueIds = ids.Where(i => !_downloadedEntities.Contains(i)).ToArray();
            if (uniqueIds.Length == 0)
                return new MediaManagerDownloadOutcome
                {
                    Succeeded = true,
                    Duplicates = true
                };

            // cache downloaded ids
            _downloadedEntities.AddRange(uniqueIds);

            // The ids are recorded before this await. A second Download made while the request is
            // pending therefore treats them as duplicates.
            Response<MediaLinksResponse> mediaLinksResponse = await _musicClient.GetMediaLinksAsync(SoundQuality.High, uniqueIds);
            if (!mediaLinksResponse.Succeeded)
            {
                // Rolling the ids back lets a later call request the same songs again instead of
                // seeing them as duplicates.
                _downloadedEntities.RemoveAll(i => uniqueIds.Contains(i));

                Logger.Error(this,
                    "Could not generate download links for entities [{0}]: {1} {2}",
                    string.Join(",", ids),
                    mediaLinksResponse.StatusCode,
                    mediaLinksResponse.ErrorResponseBody);

                return new MediaManagerDownloadOutcome
                {
                    Succeeded = false
                };
            }

            // Every passed song goes in, but only songs whose id comes back in a link produce
            // downloads.
            var queue = await BuildDownloadQueueAsync(mediaLinksResponse.Result, songs.ToArray(), groupTag);

            Logger.Info(this, "Downloading {0} items", queue.Length);

            if (_downloader != null)
                await _downloader.QueueDownloadAsync(queue);

            return new MediaManagerDownloadOutcome
            {
                // Only track downloads are reported, not artwork files.
                DownloadQueue = queue.Where(x => x is OfflineTrackDownload).ToArray(),
                Succeeded = true
            };
        }

        /// <summary>
        /// There are three paths. If the group already has downloads in the downloader, their
        /// permanent failures are reset and retried. If it has none, songs that were requested
        /// before get fresh links. Otherwise the songs are downloaded as new.
        /// </summary>
        public async Task<MediaManagerDownloadOutcome> RetryDownload(string groupTag, params ISong[] songs)
        {
            Logger.Info(this, string.Format("Retry Downloading for items {0}", songs.Count()));

            if (_downloader != null)
            {
                // Retry all downloads in a group
                var existingDownloads = _downloader.GetDownloads(d => d.GroupTag == groupTag).ToList();

                // With nothing queued for this group, the fallback uses only the passed songs
                // whose ids are still recorded in _downloadedEntities.
                if (existingDownloads.Count == 0)
                {
                    // Try downloading the previously requested entities as fallback
                    string[] entities = _downloadedEntities.Where(s => songs.Count(x => x.Id == s) > 0).ToArray();
                    if (entities.Any())
                    {
                        Response<MediaLinksResponse> mediaLinksResponse = await _musicClient.GetMediaLinksAsync(SoundQuality.High, entities);
                        if (!mediaLinksResponse.Succeeded)
                        {
                            Logger.Error(this,
                                "Could not generate download links for entities [{0}]: {1} {2}",
                                string.Join(",", entities),
                                mediaLinksResponse.StatusCode,
                                mediaLinksResponse.ErrorResponseBody);

                            return new MediaManagerDownloadOutcome
                            {
                                Succeeded = false
                            };
                        }

                        // Only the songs matching the recorded ids are turned into downloads.
                        // Unlike Download, the returned queue includes the artwork items.
                        var queue = await BuildDownloadQueueAsync(mediaLinksResponse.Result, songs.Where(x => entities.Count(e => e == x.Id) > 0).ToArray(), groupTag);

                        Logger.Info(this, "Downloading {0} items", queue.Length);

                        if (_downloader != null)
                            await _downloader.RetryDownloadAsync(queue);

                        return new MediaManagerDownloadOutcome
                        {
                            Succeeded = true,
                            DownloadQueue = queue
                        };
                    }

                    // Download as new
                    return await Download(groupTag, songs);
                }

                // Reset failed downloads to try again
                foreach (var item in existingDownloads)
                {
                    if (item.DownloadStatus == DownloadStatus.PermanentFail)
                        item.DownloadStatus = DownloadStatus.Pending;
                }

                await _downloader.RetryDownloadAsync(existingDownloads.Where(d => d.DownloadStatus == DownloadStatus.Pending).ToArray());
                return new MediaManagerDownloadOutcome
                {
                    DownloadQueue = existingDownloads.ToArray(),
                    Succeeded = true
                };
            }

            // Reached only when no downloader was supplied.
            return new MediaManagerDownloadOutcome
            {
                Succeeded = false
            };
        }

        /// <summary>
        /// Queued items are matched by a group tag equal to the song id. This removes them only
        /// when Download was called with the song's id as the groupTag.
        /// </summary>
        public async Task ClearSongDownload(ISong song)
        {
            if (_downloader != null)
                await _downloader.CleanQueueAsync(item => item.GroupTag == song.Id);
        }

        public async Task ClearAlbumDownload(IAlbum album)
        {
            if (_downloader != null)
                await _downloader.CleanQueueAsync(item => item.GroupTag == album.Id);
        }

        /// <summary>
        /// A song counts as missing when no file in the track folder has its id as the file name.
        /// The result is lazy: it is filtered when enumerated, against the file names listed here.
        /// </summary>
        public async Task<IEnumerable<ISong>> SupplySongsWithMissingMedia(IEnumerable<ISong> songs)
        {
            // Find out which songs don't have downloaded media.

            var mediaFilenames = await _fileOps.FetchFilesInDirectoryAsync(_offlinePath.CreatePath(TrackDirectory).Path);
            var filenames = new HashSet<string>(mediaFilenames.Select(Path.GetFileName));

            var songList = songs as IList<ISong> ?? songs.ToList();

            return songList.Where(s => !filenames.Contains(s.Id));
        }

        /// <summary>
        /// Track files are kept only when named by a current song id, and packshots only when named
        /// by a current album id. The tiles and temp folders are not touched.
        /// </summary>
        public async Task RemoveOrphanedMedia(IEnumerable<ISong> songs)
        {
            var currentSongs = songs.ToList();

            await RemoveOrphansAsync(new HashSet<string>(currentSongs.Select(p => p.Id)), TrackDirectory);
            await RemoveOrphansAsync(new HashSet<string>(currentSongs.Select(p => p.AlbumId)), PackshotDirectory);
        }

        /// <summary>
        /// If the delete throws, the error is logged at debug level and swallowed. Removing the id
        /// afterwards means a later Download requests this song again.
        /// </summary>
        public async Task Remove(ISong song, bool deletePackshot)
        {
            try
            {
                await _fileOps.DeleteAsync(_offlinePath.CreatePath(TrackDirectory + song.Id).Path);
            }
            catch
            {
                Logger.Debug(this, "Failure to delete song");
            }

            // Only the first matching occurrence is removed from the list.
            var id = _downloadedEntities.FirstOrDefault(s => s.Equals(song.Id));
            if (id != null)
                _downloadedEntities.Remove(id);

            // This is logged whether or not the delete above succeeded.
            Logger.Info(this, "Removed '{0}' (id:{1}) media from storage", song.Name, song.Id);

            if (deletePackshot)
            {
                try
                {
                    await _fileOps.DeleteAsync(_offlinePath.CreatePath(PackshotDirectory + song.AlbumId).Path);
                }
                catch
                {
                    Logger.Debug(this, "Failure to delete song packshot");
                }

                Logger.Info(this, "Removed '{0}' (id:{1}) packshot from storage", song.Name, song.Id);
            }
        }

        /// <summary>
        /// The temp-file deletes are not wrapped in try/catch, so an exception here stops the
        /// method before the final files are removed. Remove then clears the id again, which is
        /// harmless because the lookup finds nothing and skips.
        /// </summary>
        public async Task RemoveFailedSong(ISong song, bool deletePackshot)
        {
            await _fileOps.DeleteAsync(_offlinePath.CreatePath(TempTrackDirectory + song.Id).Path);

            var id = _downloadedEntities.FirstOrDefault(s => s.Equals(song.Id));
            if (id != null)
                _downloadedEntities.Remove(id);

            Logger.Info(this, "Removed '{0}' (id:{1}) temp media from storage", song.Name, song.Id);

            if (deletePackshot)
            {
                await _fileOps.DeleteAsync(_offlinePath.CreatePath(TempPackshotDirectory + song.AlbumId).Path);
                Logger.Info(this, "Removed '{0}' (id:{1}) temp packshot from storage", song.Name, song.Id);
            }

            await Remove(song, deletePackshot);
        }

        /// <summary>
        /// Each song's artwork is pointed at its album's packshot path, whether or not that file
        /// exists yet.
        /// </summary>
        public void UpdateLocalArtworkUris(IEnumerable<ISong> songs)
        {
            foreach (ISong song in songs)
            {
                song.ArtworkUri = new Uri(GetArtworkPath(song), UriKind.Relative);
            }
        }

        /// <summary>
        /// The platform-native URI is built by the file operations for the stored track file, which
        /// is named by song id.
        /// </summary>
        public Uri ReturnSongUri(ISong song)
        {
            return _fileOps.CreateFullNativeUri(_offlinePath.CreatePath(TrackDirectory + song.Id).Path);
        }

        public Uri GetArtworkUri(ISong song)
        {
            return new Uri(GetArtworkPath(song), UriKind.Relative);
        }

        // private
        private string GetArtworkPath(ISong song)
        {
            return _offlinePath.CreatePath(PackshotDirectory + song.AlbumId).Path;
        }

        /// <summary>
        /// For each link, the queue can gain up to three items: the track, the album packshot and
        /// the artist image. Artwork is added only when it is neither queued already in this call
        /// nor present on disk. Two songs from the same album therefore produce one packshot
        /// download.
        /// </summary>
        private async Task<IDownload[]> BuildDownloadQueueAsync(MediaLinksResponse mediaLinksResponse, ISong[] songs, string groupTag)
        {
            var downloads = new List<IDownload>();

            // Build a list of downloads.
            foreach (MediaLink link in mediaLinksResponse.Links)
            {
                // Songs are matched to links by id. If ids repeat, the first song with that id is
                // used.
                ISong song = songs.FirstOrDefault(s => s.Id == link.Id);

                // Song downlaod
                PathInfo songPath = _offlinePath.CreatePathAndTempPath(TrackDirectory + link.Id, TempTrackDirectory + link.Id);

                // A link without a High-quality URI gets no track download, but its artwork is
                // still considered below.
                Uri linkUri = link.LinkUris.ContainsKey(SoundQuality.High)
                    ? link.LinkUris[SoundQuality.High]
                    : null;

                if (song == null)
                {
                    Logger.Warning(this, "Could not find song originating download for link id {0}", link.Id);
                    // break ends the whole loop. Links after one with no matching song produce no
                    // downloads at all.
                    break;
                }
                else if (linkUri != null)
                {
                    // This is done in the background, don't attempt to return last bytes in order to slightly greater performance on download
                    var songDownload = new OfflineTrackDownload(
                        int.Parse(link.Id),
                        int.Parse(link.Id),
                        linkUri,
                        songPath.TemporaryPath,
                        songPath.Path,
                        true,
                        0,
                        song.Id,
                        groupTag,
                        DownloadGroupFailureMode.Strict,
                        1,
                        OfflineDownloadTarget.Library) { DetailedProgress = true };

                    downloads.Add(songDownload);
                }

                // Packshot
                PathInfo artworkPath = _offlinePath.CreatePathAndTempPath(PackshotDirectory + song.AlbumId, TempPackshotDirectory + song.AlbumId);

                // Queued items are compared by the URI's original string, so the thumbnail string
                // must match exactly.
                bool existsInDownload = downloads.Any(d => d.Uri.OriginalString == song.Thumb320Uri);
                if (!existsInDownload)
                {
                    existsInDownload = await _fileOps.ExistsAsync(artworkPath.Path);
                }

                // Only thumbnails with a web address are fetched; the case-insensitive "http"
                // prefix also matches "https". Other values, such as local paths, are skipped.
                if (!existsInDownload && song.Thumb320Uri.StartsWith("http", StringComparison.OrdinalIgnoreCase))
                {
                    // song.AlbumId must parse as an int, or int.Parse throws.
                    var artworkDownload = new OfflineItemDownload(
                        int.Parse(song.AlbumId),
                        new Uri(song.Thumb320Uri, UriKind.Absolute),
                        artworkPath.TemporaryPath,
                        artworkPath.Path,
                        0,
                        null,
                        groupTag,
                    DownloadGroupFailureMode.Strict,
                    .01,
                    OfflineDownloadTarget.Library);

                    downloads.Add(artworkDownload);
                }

                // Artist Artwork Packshot
                Uri artistArtworkUri = _musicClient.GetArtistImageUriById(song.ArtistId);

                PathInfo artistArtworkPath = _offlinePath.CreateArtistArtworkPath(song.ArtistId);

                // Here the check uses Uri equality rather than the original string, so one artist
                // shared by several songs is queued once.
                bool existsInDL = downloads.Any(d => d.Uri == artistArtworkUri);
                if (!existsInDL)
                {
                    existsInDL = await _fileOps.ExistsAsync(artistArtworkPath.Path);
                }

                if (!existsInDL)
                {
                    // This item uses DownloadGroupFailureMode.None, while the track and packshot
                    // items use Strict. song.ArtistId must parse as an int.
                    var artistArtworkDownload = new OfflineItemDownload(
                        int.Parse(song.ArtistId),
                         artistArtworkUri,
                        artistArtworkPath.TemporaryPath,
                        artistArtworkPath.Path,
                        0,
                        null,
                        groupTag,
                    DownloadGroupFailureMode.None,
                    .01,
                    OfflineDownloadTarget.Library);

                    downloads.Add(artistArtworkDownload);
                }
            }

            return downloads.ToArray();
        }

        /// <summary>
        /// Files in mediaPath are deleted when their name is not in mediaIds. For files "10" and
        /// "11" with ids {"10"}, only "11" is deleted. A delete that throws ends the method and
        /// leaves the remaining orphans in place.
        /// </summary>
        private async Task RemoveOrphansAsync(HashSet<string> mediaIds, string mediaPath)
        {
            var mediaFilenames = await _fileOps.FetchFilesInDirectoryAsync(_offlinePath.CreatePath(mediaPath).Path);
            var trackFilenames = mediaFilenames.ToList();

            // Locate any orphaned media.
            if (trackFilenames.AnySafe())
            {
                var filenames = trackFilenames.Select(Path.GetFileName);
                // Except is a set difference, so each orphan name comes out once even when listed
                // twice.
                var orphans = filenames.Except(mediaIds);
                foreach (var orphan in orphans)
                {
                    // Found some orphans.
                    Logger.Debug(this, "Removing orphaned media from storage: {0}{1}", mediaPath, orphan);
                    await _fileOps.DeleteAsync(_offlinePath.CreatePath(mediaPath + orphan).Path);
                }
            }
        }
    }
}
