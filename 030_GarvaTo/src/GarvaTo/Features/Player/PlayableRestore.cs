/*
 * Persists and restores the player's session across runs, as two serialised JSON strings: the
 * current playable and the current track. Every public method waits on one shared semaphore before
 * touching either file, so saves, loads and deletes never overlap, even across the two files.
 * Restore parses the stored text with JObject and hands it to the playable factory or to
 * PlaylistItemHelper. Exceptions are caught and logged instead of thrown, so callers only ever see
 * a null result or a completed task.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Threading;
using System.Threading.Tasks;
using GarvaTo.Features.Playables;
using GarvaTo.Features.Playlists.PlaylistProviders;
using GarvaTo.Features.Playlists.Types;
using GarvaTo.Features.Utilities.Logging;
using Nokia.Music.Private.Serialisation;
using Newtonsoft.Json.Linq;

namespace GarvaTo.Features.Player
{
    public sealed class PlayableRestore : IPlayableRestore
    {
        /// <summary>
        /// Name under which the serialiser stores the current playable's JSON.
        /// </summary>
        internal const string PlaySessionFilename = "CurrentPlaySession.dat";
        /// <summary>
        /// Name under which the serialiser stores the current track's JSON, kept apart from the
        /// session file so each can be cleared on its own.
        /// </summary>
        internal const string TrackFilename = "CurrentTrack.dat";

        private readonly IPlayableFactory _playableFactory;
        private readonly SemaphoreSlim _semaphore;
        private readonly ISerialiser _serialiser;

        public PlayableRestore(ISerialiser serialiser, IPlayableFactory playableFactory)
        {
            if (serialiser == null)
            {
                throw new ArgumentNullException("serialiser");
            }
            _serialiser = serialiser;

            if (playableFactory == null)
            {
                throw new ArgumentNullException("playableFactory");
            }
            _playableFactory = playableFactory;

            // An initial count of one lets only a single load, save or delete run at a time.
            _semaphore = new SemaphoreSlim(1);
        }

        public async Task RemoveAsync()
        {
            try
            {
                await _semaphore.WaitAsync();

                // Deletes only the session file; the track file is left alone.
                await _serialiser.DeleteAsync(PlaySessionFilename);
            }
            catch (Exception ex)
            {
                Logger.Warning(this, "RemoveAsync exception caught: {0}", ex);
            }
            finally
            {
                _semaphore.Release();
            }
        }

        public async Task<IPlayable> RestoreAsync()
        {
            try
            {
                await _semaphore.WaitAsync();
                var json = await _serialiser.LoadAsync<string>(PlaySessionFilename);
                // A missing or empty file yields no playable, and the method falls through to
                // return null.
                if (!String.IsNullOrEmpty(json))
                {
                    var token = JObject.Parse(json);
                    // The return runs before the finally block, so the semaphore is still
                    // released.
                    return _playableFactory.Build(token);
                }
            }
            catch (Exception ex)
            {
                Logger.Warning(this, "ResumeAsync exception caught: {0}", ex);
            }
            finally
            {
                _semaphore.Release();
            }
            // Reached on an empty file or after any exception, including a JSON parse failure.
            return null;
        }

        public async Task StoreAsync(IPlayable playable)
        {
            try
            {
                await _semaphore.WaitAsync();

                if (playable != null)
                {
                    // Formatting.None writes compact single-line JSON.
                    await _serialiser.SaveAsync<string>(PlaySessionFilename, playable.ToJson().ToString(Newtonsoft.Json.Formatting.None));
                }
                else
                {
                    // Passing null clears the stored session, so a later RestoreAsync returns
                    // null.
                    await _serialiser.DeleteAsync(PlaySessionFilename);
                }
            }
            catch (Exception ex)
            {
                Logger.Error(this, "StoreAsync exception thrown: {0}", ex);
            }
            finally
            {
                _semaphore.Release();
            }
        }

        public async Task RemoveTrackAsync()
        {
            try
            {
                await _semaphore.WaitAsync();

                await _serialiser.DeleteAsync(TrackFilename);
            }
            catch (Exception ex)
            {
                Logger.Warning(this, "RemoveAsync exception caught: {0}", ex);
            }
            finally
            {
                _semaphore.Release();
            }
        }

        public async Task<IPlaylistItem> RestoreTrackAsync(IPlaylistProvider playlistProvider)
        {
            try
            {
                await _semaphore.WaitAsync();
                var json = await _serialiser.LoadAsync<string>(TrackFilename);
                if (!String.IsNullOrEmpty(json))
                {
                    var token = JObject.Parse(json);
                    var track = PlaylistItemHelper.FromJToken(token);
                    if (track != null)
                    {
                        // The provider receives the restored item before it is asked for the next
                        // one.
                        playlistProvider.SetRestoredItem(track);
                        // We need to see if the next song is there
                        if (track.NextArtwork == null)
                        {
                            // The semaphore is held across this network-bound fetch, so other
                            // store and restore calls wait until it finishes.
                            var nextTrack = await playlistProvider.FetchNextAsync().ConfigureAwait(false);
                            if (nextTrack != null)
                            {
                                // Only the artwork of the next track is kept; the fetched item
                                // itself is not stored.
                                track.NextArtwork = nextTrack.Artwork;
                            }
                        }
                    }
                    // Returns the item even when its next artwork could not be filled in, and
                    // returns null when PlaylistItemHelper produced none.
                    return track;
                }
            }
            catch (Exception ex)
            {
                Logger.Warning(this, "ResumeAsync exception caught: {0}", ex);
            }
            finally
            {
                _semaphore.Release();
            }
            return null;
        }

        public async Task StoreTrackAsync(IPlaylistItem playlistItem)
        {
            try
            {
                await _semaphore.WaitAsync();

                if (playlistItem != null)
                {
                    await _serialiser.SaveAsync<string>(TrackFilename, playlistItem.ToJToken().ToString(Newtonsoft.Json.Formatting.None));
                }
                else
                {
                    // A null item clears the stored track rather than writing an empty value.
                    await _serialiser.DeleteAsync(TrackFilename);
                }
            }
            catch (Exception ex)
            {
                Logger.Error(this, "StoreAsync exception thrown: {0}", ex);
            }
            finally
            {
                _semaphore.Release();
            }
        }
    }
}
