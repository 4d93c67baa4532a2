using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GarvaTo.Features.Account;
using GarvaTo.Features.ClientSpecific;
using GarvaTo.Features.Library.Types;
using GarvaTo.Features.Utilities;
using GarvaTo.Features.Utilities.Logging;
using GarvaTo.Features.Utilities.Timers;
using Nokia.Music;
using Nokia.Music.Private.Types.Playlists;

namespace GarvaTo.Features.Library
{
    /// <summary>
    /// Keeps the playlists on the device and the user's playlists on the service the same: local
    /// changes (made offline, marked pending) are sent first, then the service's list is read and
    /// new or changed playlists are stored locally and ones deleted elsewhere removed. Receive asks
    /// for a run once changes have stopped coming for a moment.
    /// </summary>
    public class PlaylistSynchronizer : InitialisableLockBase, IPlaylistSynchronizer
    {
        /// <summary>
        /// Ids of playlists created on the device that the service has not stored yet start with
        /// this.
        /// </summary>
        public const string TemporaryIdPrefix = "temp-";

        private static readonly TimeSpan CooldownPeriod = TimeSpan.FromSeconds(2);
        private static readonly TimeSpan CooldownWait = TimeSpan.FromMilliseconds(500);

        private readonly ILibraryDataContext _dataContext;
        private readonly IMusicClient _musicClient;
        private readonly IAccount _account;
        private readonly ITileGeneratorFactory _tileGeneratorFactory;
        private readonly CooldownTimer _cooldownTimer = new CooldownTimer(CooldownPeriod, CooldownWait);
        private readonly SemaphoreSlim _syncLock = new SemaphoreSlim(1);
        private int _pendingRun;

        public PlaylistSynchronizer(ILibraryDataContext dataContext, IMusicClient musicClient, IAccount account, ITileGeneratorFactory tileGeneratorFactory, IDispatcher dispatcher)
            : base(dispatcher)
        {
            _dataContext = dataContext;
            _musicClient = musicClient;
            _account = account;
            _tileGeneratorFactory = tileGeneratorFactory;
        }

        /// <summary>
        /// Raised after each run; true when any local playlist changed.
        /// </summary>
        public event Action<bool> PlaylistsSynchronised;

        /// <summary>
        /// Raised with a playlist's local id and the path of the tile made for it.
        /// </summary>
        public event Action<string, string> PlaylistTileGenerated;

        protected override async Task<bool> InitialiseCore()
        {
            await _dataContext.InitialiseAsync();
            Receive();
            return true;
        }

        /// <summary>
        /// Asks for a run; runs asked for while one waits for the cooldown are one run.
        /// </summary>
        public void Receive()
        {
            _cooldownTimer.Receive();
            if (Interlocked.Exchange(ref _pendingRun, 1) == 0)
            {
                Dispatch.ToBackground(async () =>
                {
                    await _cooldownTimer.Wait();
                    Interlocked.Exchange(ref _pendingRun, 0);
                    await Synchronise(null);
                });
            }
        }

        /// <summary>
        /// Runs now: with a playlist id only that playlist's local changes are sent, without one
        /// every pending change is sent and the service's list read back.
        /// </summary>
        public async Task Synchronise(string playlistId, bool isServiceId = false)
        {
            await _syncLock.WaitAsync();
            bool changed = false;
            try
            {
                if (!await _account.EnsureAnonStateAsync())
                {
                    Logger.Info(this, "No account: playlists stay on the device for now");
                    return;
                }

                var local = _dataContext.FetchPlaylists(true);
                if (playlistId != null)
                {
                    var playlist = local.FirstOrDefault(p => isServiceId ? p.Id == playlistId : p.DatabaseId == playlistId);
                    if (playlist != null)
                    {
                        changed = await PushAsync(playlist);
                    }
                }
                else
                {
                    foreach (var playlist in local)
                    {
                        changed |= await PushAsync(playlist);
                    }

                    changed |= await PullAsync();
                }
            }
            catch (Exception ex)
            {
                Logger.Error(this, "Playlist synchronisation failed: {0}", ex);
            }
            finally
            {
                _syncLock.Release();
            }

            PlaylistsSynchronised?.Invoke(changed);
        }

        /// <summary>
        /// Sends one playlist's pending change; true when the local copy changed.
        /// </summary>
        private async Task<bool> PushAsync(IPlaylist playlist)
        {
            bool isTemporary = string.IsNullOrEmpty(playlist.Id) || playlist.Id.StartsWith(TemporaryIdPrefix, StringComparison.Ordinal);
            if (playlist.PendingDeleteSync)
            {
                if (!isTemporary)
                {
                    var deleted = await _musicClient.DeleteUserPlaylistAsync(playlist.Id);
                    if (!deleted.Succeeded && deleted.StatusCode != System.Net.HttpStatusCode.NotFound)
                    {
                        return FailedPush(playlist, deleted);
                    }
                }

                _dataContext.DeletePlaylist(playlist);
                return true;
            }

            if (!playlist.PendingCreateSync && !playlist.PendingWriteSync)
            {
                return false;
            }

            var userPlaylist = new UserPlaylist
            {
                Id = playlist.PendingCreateSync || isTemporary ? null : playlist.Id,
                Name = playlist.Name,
                Tracks = _dataContext.FetchPlaylistItems(playlist.DatabaseId).Where(s => s.IsVisible).Select(s => s.ToProduct()).ToList()
            };
            var response = await _musicClient.SaveUserPlaylistAsync(userPlaylist);
            if (!response.Succeeded || response.Result == null)
            {
                return FailedPush(playlist, response);
            }

            playlist.Id = response.Result.Id;
            playlist.ETag = response.Result.ETag;
            playlist.ServiceRetryCount = 0;
            _dataContext.MarkPlaylistSynced(playlist);
            return true;
        }

        private bool FailedPush(IPlaylist playlist, Response response)
        {
            Logger.Warning(this, "Playlist {0} not sent ({1}); it stays pending", playlist.DatabaseId, response.StatusCode);
            playlist.ServiceRetryCount++;
            _dataContext.UpdatePlaylist(playlist);
            return false;
        }

        /// <summary>
        /// Reads the service's playlists into the local store; true when anything changed.
        /// </summary>
        private async Task<bool> PullAsync()
        {
            var response = await _musicClient.GetUserPlaylistsAsync();
            if (!response.Succeeded || response.Result == null)
            {
                Logger.Warning(this, "Could not read the service's playlists: {0}", response.StatusCode);
                return false;
            }

            bool changed = false;
            var local = _dataContext.FetchPlaylists(true);
            foreach (var remote in response.Result)
            {
                var songs = remote.Tracks.Select(t => (IPlaylistSong)PlaylistSong.FromProduct(t)).Where(s => s != null).ToArray();
                var existing = local.FirstOrDefault(p => p.Id == remote.Id);
                if (existing == null)
                {
                    var playlist = new Types.Playlist
                    {
                        Id = remote.Id,
                        Name = remote.Name,
                        ETag = remote.ETag,
                        LastModified = remote.LastModified,
                        TrackCount = songs.Length
                    };
                    _dataContext.SavePlaylist(playlist, songs);
                    await GenerateTileAsync(playlist.DatabaseId, songs);
                    changed = true;
                }
                else if (!existing.PendingWriteSync && !existing.PendingDeleteSync && existing.ETag != remote.ETag)
                {
                    existing.Name = remote.Name;
                    existing.ETag = remote.ETag;
                    existing.LastModified = remote.LastModified;
                    _dataContext.UpdatePlaylist(existing, songs);
                    await GenerateTileAsync(existing.DatabaseId, songs);
                    changed = true;
                }
            }

            // A playlist the service stored before but no longer lists was deleted elsewhere.
            var remoteIds = new HashSet<string>(response.Result.Select(r => r.Id));
            foreach (var gone in local.Where(p => !p.PendingCreateSync && !p.PendingWriteSync && !p.PendingDeleteSync
                                                  && !string.IsNullOrEmpty(p.Id) && !p.Id.StartsWith(TemporaryIdPrefix, StringComparison.Ordinal)
                                                  && !remoteIds.Contains(p.Id)))
            {
                _dataContext.DeletePlaylist(gone);
                changed = true;
            }

            return changed;
        }

        private async Task GenerateTileAsync(string databaseId, IPlaylistSong[] songs)
        {
            if (!_tileGeneratorFactory.IsSupported)
            {
                return;
            }

            string tilePath = await _tileGeneratorFactory.GenerateTile(TileGeneratorStyle.Playlist, songs.Take(5).Select(s => s.ThumbnailSet).ToList(), databaseId, 2, 1);
            _dataContext.UpdatePlaylistArtwork(databaseId, tilePath);
            PlaylistTileGenerated?.Invoke(databaseId, tilePath);
        }
    }
}
