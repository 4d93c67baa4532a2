using GarvaTo.Features.Analytics;
using GarvaTo.Features.Analytics.Collectors;
using GarvaTo.Features.ClientSpecific;
using GarvaTo.Features.Library.Types;
using GarvaTo.Features.Utilities;
using GarvaTo.Features.Utilities.Timers;
using System;
using System.Collections.Generic;
using System.Linq;
using GarvaTo.Features.Utilities.Collections;
using System.Threading.Tasks;
using Nokia.Music.Private.Types;
using Nokia.Music.Types;
using ServerTime = GarvaTo.Features.Utilities.Timers.ServerTime;

namespace GarvaTo.Features.Library
{
    /// <summary>
    /// Client side service for managing playlists.
    /// </summary>
    public class Playlister : InitialisableLockBase, IPlaylister
    {
        private readonly ILibraryDataContext _dataContext;
        private readonly IPlaylistSynchronizer _synchronizer;
        private readonly ITileGeneratorFactory _tileGeneratorFactory;
        private readonly IFileOperations _fileOps;
        private readonly IAnalyticsEngine _analytics;
        private readonly INavigationAnalyticsCollector _navigationAnalytics;

        private bool _synchronizerIsActive = true;
        private bool _generatingMissingTiles = false;

        /// <summary>
        /// Creates a new Playlister.
        /// </summary>
        /// <param name="dataContext">Playlist data context.</param>
        /// <param name="synchronizer">Playlist synchronizer</param>
        /// <param name="dispatcher">Dispatcher.</param>
        /// <param name="tileGeneratorFactory">The tile generator factory.</param>
        /// <param name="fileOps">Platform dependent file operations.</param>
        /// <param name="analytics">The analytics manager.</param>
        /// <param name="navigationAnalytics">The navigation analytics collector.</param>
        public Playlister(ILibraryDataContext dataContext, IPlaylistSynchronizer synchronizer, IDispatcher dispatcher, ITileGeneratorFactory tileGeneratorFactory, IFileOperations fileOps, IAnalyticsEngine analytics, INavigationAnalyticsCollector navigationAnalytics)
            : base(dispatcher)
        {
            _dataContext = dataContext;
            _synchronizer = synchronizer;
            _tileGeneratorFactory = tileGeneratorFactory;
            _fileOps = fileOps;
            _analytics = analytics;
            _navigationAnalytics = navigationAnalytics;

            // Hook up events.
            Playlists = new OptimisedObservableCollection<IPlaylist>();
            Playlists.SetDispatcher(Dispatch);
            _synchronizer.PlaylistsSynchronised += OnPlaylistsSynchronised;
            _synchronizer.PlaylistTileGenerated += OnPlaylistTileGenerated;
        }

        /// <summary>
        /// Handler for when a playlist synchronisation has completed.
        /// </summary>
        /// <param name="changesDetected">True if any playlist data has changed as part of this synchronisation.</param>
        private void OnPlaylistsSynchronised(bool changesDetected)
        {
            // An empty collection is treated as never loaded, so the first completed sync always
            // fills it even when the synchroniser reports no changes.
            if (changesDetected || Playlists.Count == 0)
            {
                // Do a complete replace of the playlist, as its either our first time, or some data has changed position in the list.
                Playlists.ReplaceWith(_dataContext.FetchPlaylists(false), int.MaxValue);
            }
        }

        /// <summary>
        /// Do any custom initialise work.
        /// </summary>
        /// <returns>Awaitable task.</returns>
        protected override Task<bool> InitialiseCore()
        {
            Dispatch.ToBackground(GenerateMissingTiles);
            return Task.FromResult(true);
        }

        /// <summary>
        /// Create a playlist.
        /// Playlist is private at first to support offline use, but will be synchronized with the server later on.
        /// </summary>
        /// <param name="playlist">Init information for the playlist.</param>
        /// <param name="songs">Playlist songs. These will be added after the playlist has been created.</param>
        /// <returns>Playlist id.</returns>
        public string CreatePlaylist(IPlaylist playlist, IPlaylistSong[] songs = null)
        {
            // Create the playlist with a temp ID (playlist may have been created offline).
            var id = string.Format("temp-{0}", Guid.NewGuid().ToString("D"));
            // The temp id must be set before saving; PendingCreateSync marks the record so the
            // synchroniser can create it on the server and replace the temp id.
            playlist.Id = id;
            playlist.PendingCreateSync = true;
            playlist.LastModified = ServerTime.UtcNow;
            _dataContext.SavePlaylist(playlist, songs);

            // Update collection.
            Playlists.Insert(0, playlist);

            // If we have songs, create the playlist tile and trigger a background synchronisation.
            if ((songs != null) && songs.Any())
            {
                // Tiles are only built at creation time when songs are given; an empty playlist
                // waits for GenerateMissingTiles or a later add.
                Dispatch.ToBackground(() => UpdatePlaylistTile(playlist.DatabaseId, songs));
                TriggerSynchronization();
            }
            // Returns DatabaseId, not the temp Id, so callers hold the local key that survives the
            // server assigning a new id.
            return playlist.DatabaseId;
        }

        /// <summary>
        /// Delete a playlist.
        /// </summary>
        /// <param name="playlist">Playlis to detlete.</param>
        public void DeletePlaylist(IPlaylist playlist)
        {
            // Temporarily remove from collection.
            if (Playlists.Count > 1)
            {
                Playlists.Remove(playlist);
            }
            else
            {
                Playlists.Clear();
            }
            _dataContext.MarkPlaylistDeleted(playlist);

            TriggerSynchronization();
        }

        /// <summary>
        /// Fetch songs for a playlist.
        /// </summary>
        /// <param name="playlistId">The playist to fetch songs for.</param>
        /// <returns>An array of songs.</returns>
        public IPlaylistSong[] FetchPlaylistSongs(string playlistId)
        {
            return _dataContext.FetchPlaylistItems(playlistId);
        }

        /// <summary>
        /// Refresh database content.
        /// </summary>
        public void Refresh()
        {
            Playlists.ReplaceWith(_dataContext.FetchPlaylists(false), int.MaxValue);
            TriggerSynchronization();
            Dispatch.ToBackground(GenerateMissingTiles);
        }

        /// <summary>
        /// Adds a song to the playlist.
        /// </summary>
        /// <param name="id">The playlist.</param>
        /// <param name="song">The song.</param>
        public void AddSongToPlaylist(string id, IPlaylistSong song)
        {
            _dataContext.AddToPlaylist(id, song);

            // The lookup uses DatabaseId, while EnsureExists matches on the service Id; the two
            // differ while a playlist still has a temp id.
            var listItem = Playlists.FirstOrDefault(p => p.DatabaseId == id);
            if (listItem != null)
            {
                // Counts are updated on the UI thread because the items are bound to the view; the
                // database write above has already happened.
                Dispatch.ToUi(() =>
                {
                    listItem.TrackCount++;
                    listItem.TotalDuration += song.Duration;
                });
            }

            // Runs even when the playlist is not in the collection; the event then falls back to
            // the id that was passed in.
            LogAnalyticsEvent(listItem, id, song);

            Dispatch.ToBackground(() => UpdatePlaylistTile(id, null));

            // Songs needing metadata sync this playlist directly in the background rather than
            // through the general trigger.
            if (song.RequiresMetadata)
            {
                Dispatch.ToBackground(() => _synchronizer.Synchronise(id, false));
            }
            else
            {
                TriggerSynchronization();
            }
        }

        /// <summary>
        /// Make sure we have the playlist.
        /// </summary>
        /// <param name="serviceId">ID of the playlist on the service.</param>
        /// <returns>The playlist.</returns>
        public async Task<IPlaylist> EnsureExists(string serviceId)
        {
            // Synchronising with the second argument true is expected to pull this playlist
            // locally; the collection is then fully reloaded so the lookup can find it.
            await _synchronizer.Synchronise(serviceId, true);
            Playlists.ReplaceWith(_dataContext.FetchPlaylists(false), int.MaxValue);
            // Returns null when the service id is still not present after syncing.
            return Playlists.FirstOrDefault(p => p.Id == serviceId);
        }

        /// <summary>
        /// Log an analytics event that isn't handled by the general navigation event criteria:
        /// Add to playlist (playlist clicks are handled as standard).
        /// </summary>
        /// <param name="playlist">The playlist being added to. This may be null.</param>
        /// <param name="id">The playlist Id.</param>
        /// <param name="song">The product to add.</param>
        private void LogAnalyticsEvent(IPlaylist playlist, string id, IPlaylistSong song)
        {
            var analyticsEvent = new UserEvent
            {
                Action = UserEventAction.AddToPlaylist,
                Target = UserEventTarget.Product,
                Priority = Nokia.Music.Private.Types.PrivatePartials.EventPriority.Normal,
                Product = new Product
                {
                    // the catalog service id for a song product is the song id
                    Id = song.Id,
                },
                PlaylistId = playlist != null ? playlist.Id : id,
            };

            // The navigation context is optional; without it the event is sent with no source
            // fields.
            if (_navigationAnalytics.CurrentNavigationAnalytics() != null)
            {
                _navigationAnalytics.CurrentNavigationAnalytics().SetUserEventSourceFields(ref analyticsEvent);
            }

            _analytics.Process(analyticsEvent);
        }

        private async Task GenerateMissingTiles()
        {
            // Guards against overlapping runs started from both InitialiseCore and Refresh; the
            // flag is a plain bool set after the check, so it is not a lock across threads.
            if ((_tileGeneratorFactory.IsSupported == false) || _generatingMissingTiles)
            {
                return;
            }
            _generatingMissingTiles = true;

            var playlists = _dataContext.FetchPlaylists(false);
            foreach (var playlist in playlists)
            {
                // A tile counts as missing only when its file is absent, so a stale tile that
                // still exists on disk is never regenerated here.
                var exists = await _fileOps.ExistsAsync(_tileGeneratorFactory.GetTilePath(playlist.DatabaseId, true));
                if (!exists)
                {
                    await UpdatePlaylistTile(playlist.DatabaseId);
                }
            }

            // If a tile check or generation throws, this line is skipped and the flag stays true,
            // so later calls return at once.
            _generatingMissingTiles = false;
        }

        private async Task UpdatePlaylistTile(string id, IPlaylistSong[] songs = null)
        {
            if (_tileGeneratorFactory.IsSupported == false)
            {
                return;
            }

            // Generate artwork.
            var artwork = songs ?? _dataContext.FetchPlaylistItems(id).Where(s => s.IsVisible).Take(5);
            List<ThumbnailSet> artworkUrls = artwork.Select(s => s.ThumbnailSet).ToList();
            // An empty artwork list is still passed to the generator, for example when a playlist
            // has no visible songs.
            string tilePath = await _tileGeneratorFactory.GenerateTile(TileGeneratorStyle.Playlist, artworkUrls, id, 2, 1);
            _dataContext.UpdatePlaylistArtwork(id, tilePath);

            // Update list item, so UI updates straight away.
            var listItem = Playlists.FirstOrDefault(p => p.DatabaseId == id);
            if (listItem != null)
            {
                Dispatch.ToUi(() => listItem.TileArt = tilePath);
            }
        }

        private void OnPlaylistTileGenerated(string playlistId, string tilePath)
        {
            // The null-conditional allows for the event arriving before Playlists is assigned in
            // the constructor.
            var playlist = Playlists?.FirstOrDefault(p => p.DatabaseId == playlistId);
            if (playlist != null)
            {
                Dispatch.ToUi(() => playlist.TileArt = tilePath);
            }
        }

        /// <summary>
        /// Update playlist, this is used for playlist rename for the time being.
        /// </summary>
        /// <param name="playlist">The playlist.</param>
        /// <param name="songs">Songs to update.</param>
        /// <param name="requiresTileUpdate">Whether we require a tile update.
        /// In practice this only makes a difference when the songs are passed in -
        /// when that happens we'll do a call to the DB to fetch the contents again.</param>
        public async Task UpdatePlaylist(IPlaylist playlist, IPlaylistSong[] songs = null, bool requiresTileUpdate = true)
        {
            // PendingWriteSync flags the edit for upload; LastModified uses server time so the
            // local and server timestamps can be compared.
            playlist.LastModified = ServerTime.UtcNow;
            playlist.PendingWriteSync = true;
            _dataContext.UpdatePlaylist(playlist, songs);

            if (songs != null)
            {
                Dispatch.ToUi(() =>
                {
                    playlist.TrackCount = songs.Length;
                    // Duration is re-summed in seconds, for example songs of 120 s and 95 s give
                    // 215 s, which replaces any earlier total.
                    playlist.TotalDuration = TimeSpan.FromSeconds(songs.Sum(s => s.Duration.TotalSeconds));
                });
            }

            TriggerSynchronization();

            // Recreate playlist artwork.
            if (requiresTileUpdate)
            {
                await UpdatePlaylistTile(playlist.DatabaseId);
            }
        }

        /// <summary>
        /// Update which takedowns have been acknowledged.
        /// </summary>
        /// <param name="id">Playlist Id.</param>
        /// <param name="takedowns">Array of takedown ids.</param>
        public void AcknowledgeTakedowns(string id, string[] takedowns)
        {
            // Takedown ids are stored as one comma-joined string, such as "a,b"; an empty array
            // stores an empty string.
            _dataContext.UpdatePlaylistAcknowledgedTakedowns(id, string.Join(",", takedowns));
        }

        /// <summary>
        /// The playlists.
        /// </summary>
        public OptimisedObservableCollection<IPlaylist> Playlists { get; private set; }

        /// <summary>
        /// Trigger synchronization of local data to the server.
        /// </summary>
        private void TriggerSynchronization()
        {
            // While the synchroniser is inactive, changes stay pending locally and are sent by a
            // later trigger.
            if (_synchronizerIsActive)
            {
                _synchronizer.Receive();
            }
        }
    }
}
