/*
 * Saves and restores the player's current play session so playback can be resumed. Each playlist
 * item change triggers a store that snapshots the provider's seeds, streaming flag, play position
 * and current track id into compact JSON in one file, or deletes that file when the player has no
 * playlist provider. Resuming reads the file back, builds a playlist provider from the seeds aimed
 * at the saved track, hands it to the player, and seeks only if the player landed on that track. A
 * one-slot semaphore keeps store and resume from overlapping, and both log and swallow failures.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using Nokia.Music.Features.Playlists;
using Nokia.Music.Features.Utilities.Logging;
using Nokia.Music.Private.Serialisation;

namespace Nokia.Music.Features.Player
{
    public sealed class PlaybackResume : IPlaybackResume
    {
        private const string PlaySessionFilename = "CurrentPlaySession.dat";
        private readonly ICommonPlayer _player;
        private readonly IPlaylistProviderBuilder _playlistProviderFactory;
        /// <summary>
        /// Created with a count of 1, so it works as an async lock shared by StoreAsync and
        /// ResumeAsync; if the player raises PlaylistItemChanged during a resume, the resulting
        /// store waits until the resume releases it.
        /// </summary>
        private readonly SemaphoreSlim _semaphore;
        private readonly ISerialiser _serialiser;

        public PlaybackResume(ICommonPlayer player, ISerialiser serialiser, IPlaylistProviderBuilder playlistProviderFactory)
        {
            this._semaphore = new SemaphoreSlim(1);
            if (serialiser == null)
            {
                throw new ArgumentNullException("serialiser");
            }
            this._serialiser = serialiser;
            if (playlistProviderFactory == null)
            {
                throw new ArgumentNullException("playlistProviderFactory");
            }
            this._playlistProviderFactory = playlistProviderFactory;
            if (player == null)
            {
                throw new ArgumentNullException("player");
            }
            this._player = player;
            // The handler is never detached, so every item change saves the session and the player
            // keeps this instance alive.
            this._player.PlaylistItemChanged += new PlaylistItemDelegate(this.OnPlaylistItemChanged);
        }

        public async Task StoreAsync()
        {
            await this._semaphore.WaitAsync();
            try
            {
                PlaySessionData playSessionData = PlaybackResume.PlaySessionDataFromPlayer(this._player);
                // Null only when the player has no playlist provider; deleting the file then makes
                // a later ResumeAsync return false instead of restoring a stale session.
                if (playSessionData != null)
                {
                    await this._serialiser.SaveAsync<string>("CurrentPlaySession.dat", playSessionData.ToJObject().ToString(Newtonsoft.Json.Formatting.None, new Newtonsoft.Json.JsonConverter[0]));
                }
                else
                {
                    await this._serialiser.DeleteAsync("CurrentPlaySession.dat", false);
                }
            }
            catch (Exception exception)
            {
                Logger.Instance.WriteException(exception, new KeyValuePair<string, string>[0]);
            }
            finally
            {
                this._semaphore.Release();
            }
        }

        public async Task<bool> ResumeAsync()
        {
            await this._semaphore.WaitAsync();
            try
            {
                string sessionJson = await this._serialiser.LoadAsync<string>("CurrentPlaySession.dat");
                // A missing or empty file means there is nothing to resume, so the player is left
                // untouched.
                if (!string.IsNullOrEmpty(sessionJson))
                {
                    JObject asJsonObject = JObject.Parse(sessionJson);
                    IPlaySessionData playSessionData = PlaySessionDataExtensions.FromJObject(asJsonObject);
                    IPlaylistProvider playlistProvider = await this._playlistProviderFactory.BuildPlaylistProviderAsync(playSessionData.Seeds, playSessionData.IsStreamingPlaylist, RadioPlaySource.Resume, playSessionData.TrackId);
                    await this._player.SetPlaylistAsync(playlistProvider, false);
                    // The rebuilt playlist may start on another item, for example when the saved
                    // track is no longer available, so the saved position is applied only when the
                    // store ids match.
                    if (this._player.CurrentPlaylistItem != null && playSessionData.TrackId == this._player.CurrentPlaylistItem.StoreId)
                    {
                        this._player.SetSeekPosition(playSessionData.PlayPosition.TotalSeconds);
                    }
                    return true;
                }
                return false;
            }
            catch (Exception exception)
            {
                Logger.Instance.WriteException(exception, new KeyValuePair<string, string>[0]);
                return false;
            }
            finally
            {
                this._semaphore.Release();
            }
        }

        /// <summary>
        /// StoreAsync catches its own exceptions, so nothing thrown while saving escapes this async
        /// void handler.
        /// </summary>
        private async void OnPlaylistItemChanged(IPlaylistItem oldplaylistitem, IPlaylistItem playlistitem)
        {
            await this.StoreAsync();
        }

        /// <summary>
        /// TrackId stays at its default when the player has a provider but no current item.
        /// </summary>
        private static PlaySessionData PlaySessionDataFromPlayer(ICommonPlayer player)
        {
            if (player.CurrentPlaylistProvider != null)
            {
                IPlaylistProvider currentPlaylistProvider = player.CurrentPlaylistProvider;
                PlaySessionData playSessionData = new PlaySessionData
                {
                    IsStreamingPlaylist = currentPlaylistProvider.IsStreamingPlaylist,
                    PlayPosition = player.PlayPosition,
                    Seeds = currentPlaylistProvider.Seeds
                };
                IPlaylistItem currentPlaylistItem = player.CurrentPlaylistItem;
                if (currentPlaylistItem != null)
                {
                    playSessionData.TrackId = currentPlaylistItem.StoreId;
                }
                return playSessionData;
            }
            return null;
        }
    }
}
