/*
 * Supplies radio-station tracks to a background audio player. It picks the first and next tracks
 * through StationProvider, rejects a track that lacks the required quality source, records
 * playback and usage into the radio repository, and reports failures through DataError. A static
 * SemaphoreSlim serializes track retrieval, prefetching and playback recording across every
 * instance of the class. Station and request data are cached per instance and refetched when the
 * station id changes. StationId, StationProvider, Rules and the injected properties must be set
 * before the track methods are called.
 */
using System;
using Nokia.Music.Features.Extensions;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Nokia.Media.AudioAgent.Core.Data;
using Nokia.Media.AudioAgent.Core.Data.Interfaces;
using Nokia.Media.AudioAgent.Core.Data.Types;
using Nokia.Media.AudioAgent.Core.Debugging;
using Nokia.Media.AudioAgent.Core.Extensions;
using Nokia.Media.AudioAgent.Core.Models;
using Nokia.Media.AudioAgent.Core.Models.History;
using Nokia.Media.AudioAgent.Core.Models.Logging;
using Nokia.Media.AudioAgent.Core.Player;
using Nokia.Media.AudioAgent.Core.Types;
using Nokia.Service.Media.Types.Radio;
using Nokia.Utilities.Logging;
using Nokia.Utilities.Network;

namespace Nokia.Media.AudioAgent.Core
{
    public class RadioPlaylistProvider : PlaylistProviderBase, IPlaylistProvider
    {
        /// <summary>
        /// When a station has no play index and more than this many tracks, the first track is
        /// picked at random from index 0 up to TotalTrackCount minus this value. For example, 40
        /// tracks gives Random.Next(0, 25), a start between 0 and 24.
        /// </summary>
        const int RandomStartingPointEndLimit = 15;

        /// <summary>
        /// This field is static with a count of 1, so only one caller at a time, across all
        /// instances, can fetch, prefetch or record playback. It is not reentrant, so a method that
        /// holds it must not call another method that waits on it.
        /// </summary>
        private static readonly SemaphoreSlim SemaphoreQueue = new SemaphoreSlim(1);

        private readonly IRadioDataRepositoryProvider _repositoryProvider;
        /// <summary>
        /// This field is static, so every instance shares it, and each new instance's constructor
        /// resets it to null. Mix, error events and converted next tracks all read their station
        /// name from it.
        /// </summary>
        private static string _radioStationName;

        /// <summary>
        /// Per-instance caches, matched to a station by RadioInstanceId. The cache is refreshed
        /// whenever a different station id is requested.
        /// </summary>
        private IRadioRequestData _radioRequestData;
        private IRadioStationData _radioStationData;

        /// <summary>
        /// Raised synchronously by RaiseError with the error code and the current Mix.
        /// </summary>
        public event EventHandler<RadioErrorEventArgs> DataError;

        public RadioPlaylistProvider(
            IRadioDataRepositoryProvider radioDataRepositoryProvider,
            IHistory history)
            : base(history)
        {
            // Because the field is static, this also clears the name seen by any other live
            // instance.
            _radioStationName = null;
            _repositoryProvider = radioDataRepositoryProvider;
        }

        [Inject]
        public IDeviceNetworkInformation DeviceNetworkInformation { get; set; }

        [Inject]
        public IHighQualityModel HighQualityModel { get; set; }

        public bool IsSharedMix
        {
            get { return false; }
        }

        public override bool RequiresNetworkConnection
        {
            get { return StationProvider.RequiresNetworkConnection; }
        }

        public IPlaybackRules Rules { get; set; }

        public string StationId { get; set; }

        public Models.IStationProvider StationProvider { get; set; }

        /// <summary>
        /// Rebuilt from the repository on every read; the value is not cached.
        /// </summary>
        public IEnumerable<IAudioTrack> TracksList
        {
            get { return FetchCurrentStationSessionPlayHistory(); }
        }

        public Nokia.Music.Types.Mix Mix
        {
            get { return new Nokia.Music.Types.Mix() { Id = StationId, Name = _radioStationName }; }
        }

        public void CompleteRadioUsages()
        {
            _repositoryProvider.Value.CompleteRadioUsages();
        }

        /// <summary>
        /// Returns null when a player is given but it has no track or the track has no tag. With a
        /// null player, the event carries only the action and whatever the factory sets.
        /// </summary>
        public override async Task<Nokia.Music.Types.UserEvent> CreateUserEvent(IBackgroundAudioPlayer player, Nokia.Music.Types.UserEventAction action, bool includePosition = true)
        {
            var userEvent = await UserEventFactory.CreateUserEvent(includePosition);
            userEvent.Action = action;

            if (player != null)
            {
                var track = player.Track;
                if (track == null || track.Tag == null)
                {
                    return null;
                }

                // Falls back to the tag's stored duration while the player still reports zero or a
                // negative duration.
                TimeSpan duration = player.Duration > TimeSpan.Zero ? player.Duration : track.Tag.Duration;
                userEvent.Target = Nokia.Music.Types.UserEventTarget.Track;
                // A skip is recorded at the full duration, not the current position. For example,
                // a 215.7 s track skipped at 30 s gets offset 215; the cast truncates.
                userEvent.Offset = (int)(action == Nokia.Music.Types.UserEventAction.Skip ? duration.TotalSeconds : player.CurrentPosition.TotalSeconds);
                userEvent.Product = new Nokia.Music.Types.Product()
                {
                    Id = track.Tag.EntityId,
                    Name = track.Title,
                    Performers = new Nokia.Music.Types.Artist[] {new Nokia.Music.Types.Artist()
                    {
                        Name = track.Artist
                    }},
                    Duration = (int)duration.TotalSeconds,
                    TakenFrom = new Nokia.Music.Types.Product()
                    {
                        Name = track.Album
                    },
                    StationTrackIndex = track.Tag.TrackIndex
                };

                // Mix-based and party tracks take the Mix from the first Mix-target history entry.
                // Preview tracks build it from stored preview request data. Plain radio tracks and
                // any other type leave Mix unset.
                switch (track.Tag.Type)
                {
                    case MusicSourceType.RadioTrackMix:
                        IEnumerable<Nokia.Music.Types.UserEvent> mixEvent = History.Get(Nokia.Music.Types.UserEventTarget.Mix);

                        if (mixEvent.AnySafe())
                        {
                            userEvent.Mix = mixEvent.First().Mix;
                        }
                        break;

                    case MusicSourceType.RadioParty:
                        IEnumerable<Nokia.Music.Types.UserEvent> partyEvent = History.Get(Nokia.Music.Types.UserEventTarget.Mix);

                        if (partyEvent.AnySafe())
                        {
                            userEvent.Mix = partyEvent.First().Mix;
                        }
                        break;

                    case MusicSourceType.RadioTrackPreview:
                        var previewRequestData = _repositoryProvider.Value.FetchPreviewRadioRequestData(track.Tag.StationId);
                        if (previewRequestData != null)
                        {
                            userEvent.Mix = new Nokia.Music.Types.Mix() { Id = previewRequestData.EntityId, Name = track.Tag.StationName };
                        }

                        break;

                    case MusicSourceType.RadioTrack:
                        break;
                }
            }

            return userEvent;
        }

        /// <summary>
        /// The network check happens before the semaphore is taken, so an offline device with a
        /// network-bound station fails fast with NetworkUnavailable.
        /// </summary>
        public async Task<IRadioTrackData> GetFirstTrack(int playIndex = -1)
        {
            if (!DeviceNetworkInformation.IsNetworkAvailable && StationProvider.RequiresNetworkConnection)
            {
                RaiseError(RadioError.NetworkUnavailable);
                return null;
            }
            
            await SemaphoreQueue.WaitAsync();
            try
            {
                IRadioTrackData candidateTrackData = await GetFirstTrackData(playIndex);

                if (candidateTrackData != null)
                {
                    // Besides returning the cached or fetched station, this writes it back through
                    // UpdateRadioStation and raises DataError when it is missing.
                    IRadioStationData radioStationData = GetRadioStationData(StationId);
                    if (radioStationData == null)
                    {
                        return null;
                    }

                    bool requiresHighQuality = HighQualityModel.ShouldUseHighQuality(radioStationData.PlaybackMode);

                    await CheckCacheForTrackIfOfflineAsync(candidateTrackData, requiresHighQuality);

                    // The track is accepted when it has the source the quality setting needs. An
                    // offline-mode station keeps the track whatever sources it has.
                    if (((requiresHighQuality && candidateTrackData.HighQualitySource != null) ||
                        (!requiresHighQuality && candidateTrackData.Source != null)) ||
                        radioStationData.PlaybackMode == RadioPlaybackMode.Offline)
                    {
                        return candidateTrackData;
                    }
                    // If we don't have the required quality then don't use the track but try and get the same from the service
                    Logger.Info(this, "Current track found does not have required quality - re-fetching station from service");
                    // The station's stored tracks are deleted before the second fetch, and the
                    // result of that fetch is returned without another quality check.
                    _repositoryProvider.Value.DeleteTracks(StationId);
                    candidateTrackData = await GetFirstTrackData(playIndex);
                }

                return candidateTrackData;
            }
            finally
            {
                SemaphoreQueue.Release();
            }
        }

        /// <summary>
        /// A null tag maps to NoTracks. Only offline-mode tags are checked further: the station
        /// must exist and not be expired. Any exception is logged and reported as
        /// ServiceUnavailable rather than thrown.
        /// </summary>
        public RadioError IsValidForPlayback(TagData tag)
        {
            if (tag == null)
            {
                return RadioError.NoTracks;
            }

            try
            {
                if (tag.PlaybackMode == RadioPlaybackMode.Offline)
                {
                    var radioStation = GetRadioStationData(tag.StationId);

                    if (radioStation == null || radioStation.IsExpired())
                    {
                        return RadioError.RadioStationExpired;
                    }
                }

                return RadioError.None;
            }
            catch (Exception ex)
            {
                ClientLogger.LogAsync(ex, ClientLogCategory.KnownException);
                return RadioError.ServiceUnavailable;
            }
        }

        /// <summary>
        /// Returns null for a null track or when the station is no longer stored. The startup event
        /// and active-instance update run before the semaphore is taken.
        /// </summary>
        public async Task<RadioRecordPlaybackResult> RecordPlayback(IAudioTrack track)
        {
            if (track != null)
            {
                int currentIndex = track.Tag.TrackIndex;
                if (track.IsFirstInMix())
                {
                    Events.OnRadioStartupComplete.Raise(new RadioStartupEvent(DateTime.UtcNow, track.IsInitialFromService(), track.Tag));
                    _repositoryProvider.Value.UpdateActiveRadioInstanceId(StationId);
                }

                await SemaphoreQueue.WaitAsync();
                try
                {
                    // Prefetching starts at the track after the one now playing. The third
                    // argument is false only for the first track of a mix.
                    await StationProvider.PrefetchTracks(StationId, currentIndex + 1, !track.IsFirstInMix());
                    
                    Logger.Info(this, "{0}", DebugPlayState.BackgroundAgentPlaying);

                    IRadioStationData radioStationData = _repositoryProvider.Value.FetchRadioStation(StationId);

                    if (radioStationData != null)
                    {
                        var requestData = _repositoryProvider.Value.FetchRadioRequestData(StationId);
                        // The seed is null when no request data is stored for the station.
                        var usageData = track.ToRadioUsageData(ApplicationCulture.Territory, requestData != null ? requestData.Seed : null);

                        // This persists the new play index, so a later GetFirstTrack with
                        // playIndex -1 resumes after this track.
                        UpdateRadioStationOnTrackPlaying(radioStationData, currentIndex);

                        return new RadioRecordPlaybackResult(
                                track.ToRecentlyPlayedTrackData(radioStationData),
                                usageData);
                    }

                    return null;
                }
                finally
                {
                    SemaphoreQueue.Release();
                }
            }
            
            return null;
        }

        /// <summary>
        /// True when this provider should not serve the tag: the tag is null, it is not a radio
        /// type, its network requirement differs from the station provider's, or it belongs to
        /// another station.
        /// </summary>
        public bool ReplaceMe(TagData tag)
        {
            return tag == null ||
                   !tag.Type.IsRadioType() ||
                   StationProvider.RequiresNetworkConnection != tag.PlaybackMode.RequiresAvailableNetwork() ||
                   StationId != tag.StationId;
        }

        /// <summary>
        /// The tag must not be null. An empty entity id makes the call a no-op.
        /// </summary>
        public void TrackPlayed(TagData tag)
        {
            if (string.IsNullOrEmpty(tag.EntityId))
            {
                return;
            }

            // Only remove the track data if it's a normal radio track
            if (tag.PlaybackMode.RemoveTrackDataOnPlayback())
            {
                _repositoryProvider.Value.DeleteTrack(tag.EntityId, tag.StationId);
            }
        }

        /// <summary>
        /// A null track or tag returns null without taking the semaphore. When no candidate is
        /// found, requiresHighQuality stays false and null is returned.
        /// </summary>
        public async Task<IAudioTrack> TryGetNextTrack(IAudioTrack currentTrack, Direction direction, RepeatMode? loop)
        {
            if (currentTrack == null || currentTrack.Tag == null)
            {
                return null;
            }

            await SemaphoreQueue.WaitAsync();
            try
            {
                IRadioTrackData candidateTrackData = await GetCandidateTrack(currentTrack);

                IAudioTrack audioTrack = null;
                bool requiresHighQuality = false;

                if (candidateTrackData != null)
                {
                    // Quality here is decided from the current track's playback mode, not from
                    // stored station data as in GetFirstTrack.
                    requiresHighQuality = HighQualityModel.ShouldUseHighQuality(currentTrack.Tag.PlaybackMode);

                    await CheckCacheForTrackIfOfflineAsync(candidateTrackData, requiresHighQuality);

                    if ((requiresHighQuality && candidateTrackData.HighQualitySource == null) ||
                        (!requiresHighQuality && candidateTrackData.Source == null))
                    {
                        // Offline playback keeps a candidate even without the required source.
                        // Otherwise the stored tracks are dropped and one more candidate is
                        // fetched, and it is not rechecked.
                        if (currentTrack.Tag.PlaybackMode != RadioPlaybackMode.Offline)
                        {
                            // If we don't have the required quality then don't use the track but try and get the same from the service
                            Logger.Info(this, "Next track found does not have required quality - re-fetching station from service");
                            _repositoryProvider.Value.DeleteTracks(StationId);
                            candidateTrackData = await GetCandidateTrack(currentTrack);
                        }
                    }
                }

                if (candidateTrackData != null)
                {
                    Logger.Info(this, "Next track is '{0}'", candidateTrackData.Name);
                    
                    // Rules must be set. The playback mode is copied from the current track, so
                    // the mode carries along the whole sequence of next tracks.
                    audioTrack = candidateTrackData.ToAudioTrack(Rules.GetPlayerControls(), requiresHighQuality, _radioStationName);
                    audioTrack.Tag.PlaybackMode = currentTrack.Tag.PlaybackMode;
                    audioTrack.Tag.TrackType = TrackType.Normal;
                }

                return audioTrack;
            }
            finally
            {
                SemaphoreQueue.Release();
            }
        }

        /// <summary>
        /// The player must not be null. Prefetching runs under the semaphore, while the usage
        /// figures are computed and stored after it is released.
        /// </summary>
        public async Task UpdateRadioUsageData(IBackgroundAudioPlayer player, PlayEndReason endReason)
        {
            var currentTrack = player.Track;

            await SemaphoreQueue.WaitAsync();
            try
            {
                if (currentTrack != null)
                {
                    await StationProvider.PrefetchTracks(StationId, currentTrack.Tag.TrackIndex + 1, true);
                }
            }
            finally
            {
                SemaphoreQueue.Release();
            }

            if (currentTrack != null)
            {
                // Percentage played, guarded against a zero duration. For example, 60 s into a 240
                // s track gives 25.0, and a zero duration gives 0.0.
                var total = Math.Abs(player.Duration.TotalMilliseconds - 0) > 0.01 ?
                    100.0 * player.CurrentPosition.TotalMilliseconds / player.Duration.TotalMilliseconds : 0.0;

                // A track that ended naturally counts as fully played: its whole duration and 100
                // percent. Every other end reason uses the current position.
                var playTime = endReason == PlayEndReason.TrackEnded ?
                    player.Duration.TotalSeconds : player.CurrentPosition.TotalSeconds;

                var percentTotal = endReason == PlayEndReason.TrackEnded ? 100.0 : total;

                bool skip = endReason == PlayEndReason.Skipped;

                // When no request data exists, GetRadioRequestData raises DataError and the usage
                // update is skipped.
                var radioRequestData = GetRadioRequestData(currentTrack.Tag.StationId);

                if (radioRequestData != null)
                {
                    string seed = radioRequestData.Seed;

                    _repositoryProvider.Value.UpdateRadioUsage(currentTrack.Tag.EntityId, seed, playTime, percentTotal, skip);
                }
            }
        }

        /// <summary>
        /// A null input passes through as null. The tag holds only the station and entity ids.
        /// Artwork is parsed as a relative or absolute URI, and no artwork gives null album art.
        /// </summary>
        private IAudioTrack ConvertToAudioTrack(IRecentlyPlayedTrackData recentlyPlayedTrack)
        {
            if (recentlyPlayedTrack == null)
            {
                return null;
            }

            return new Nokia.Media.AudioAgent.Core.Player.NokiaAudioTrack()
            {
                Title = recentlyPlayedTrack.Name,
                Artist = recentlyPlayedTrack.ArtistName,
                Tag = new TagData
                {
                    StationId = recentlyPlayedTrack.RadioInstanceId,
                    EntityId = recentlyPlayedTrack.EntityId
                },
                AlbumArt = recentlyPlayedTrack.Artwork != null ? new Uri(recentlyPlayedTrack.Artwork, UriKind.RelativeOrAbsolute) : null
            };
        }

        private IEnumerable<IAudioTrack> FetchCurrentStationSessionPlayHistory()
        {
            // Asks the repository for recently played tracks with a limit argument of 200.
            IList<IRecentlyPlayedTrackData> deserializedPlayHistoryList = _repositoryProvider.Value.FetchRecentlyPlayedTracks(200);

            // Remove duplicates
            var selectedPlayHistoryList = deserializedPlayHistoryList

                // Order the play history by the last event when played
                .OrderByDescending(x => x.LastPlayedDate)
                
                // Ignore tracks outside of the current radio session
                .TakeWhile(x => x.RadioInstanceId == StationId)
                
                // Group items using Name, Artist and Entity (As key)
                .GroupBy(track => new
                {
                    track.Name,
                    track.ArtistName,
                    track.EntityId
                })
                
                // Since our list is sorted by time, we can avoid using an OrderBy operator
                // and just return the first item
                .Select(track => track.FirstOrDefault())

                // Return the history in chronological ascending order
                .Reverse();

            var newTrackList = new List<IRecentlyPlayedTrackData>();
            newTrackList.AddRange(selectedPlayHistoryList);

            // The result is materialized so the caller's repeated enumeration does not re-run the
            // query or the conversion.
            return newTrackList.Select(ConvertToAudioTrack).ToList();
        }
       
        /// <summary>
        /// Requests one track starting just after the current track's index. A service error is
        /// reported through DataError, and the first returned value is still read afterwards. An
        /// empty result raises NoTracks and returns null.
        /// </summary>
        private async Task<IRadioTrackData> GetCandidateTrack(IAudioTrack currentTrack)
        {
            const int attempts = 1;
                var stationResult = await StationProvider.RetrieveTracks(
                    StationId,
                    attempts,
                    currentTrack.Tag.TrackIndex + 1);
            
            if (stationResult.Error != RadioError.None)
            {
                RaiseError(stationResult.Error);
            }

            var radioTrack = stationResult.Value.FirstOrDefault();

            if (radioTrack == null)
            {
                RaiseError(RadioError.NoTracks);
            }
            
            return radioTrack;
        }

        /// <summary>
        /// With playIndex -1, the start resumes after the station's stored play index, or is picked
        /// at random for long stations, or is 0. Any other value is used as given. A service error
        /// raises DataError and returns null. An empty result raises NoTracks.
        /// </summary>
        private async Task<IRadioTrackData> GetFirstTrackData(int playIndex)
        {
            const int attempts = 1;

            int startingIndex = 0;

            if (playIndex == -1)
            {
                // Are there any tracks that are already played for this station?
                IRadioStationData radio = _repositoryProvider.Value.FetchRadioStation(StationId);

                if (radio != null)
                {
                    // Seek to the next episode after our most recently played one
                    if (radio.PlayIndex >= 0)
                    {
                        // For example, a stored PlayIndex of 7 requests tracks starting at 8.
                        startingIndex = radio.PlayIndex + 1;
                    }
                    else if (radio.TotalTrackCount > RandomStartingPointEndLimit)
                    {
                        // We don't have an episode playing, but we want to maximize variety across sessions so 
                        //  start with a random episode from the back half of the sequence.
                        int maxRandomIndex = Math.Min(radio.TotalTrackCount - RandomStartingPointEndLimit, radio.TotalTrackCount);
                        // Random.Next excludes its upper bound, so the last
                        // RandomStartingPointEndLimit tracks are never chosen as the start.
                        startingIndex = new Random().Next(0, maxRandomIndex);
                    }
                }
            }
            else
            {
                // We have specified a playIndex (episodic radio)
                startingIndex = playIndex;
            }

            var stationResult = await StationProvider.RetrieveTracks(
                StationId, 
                attempts, 
                startingIndex);

            if (stationResult.Error != RadioError.None)
            {
                RaiseError(stationResult.Error);

                return null;
            }

            var radioTrack = stationResult.Value.FirstOrDefault();

            if (radioTrack == null)
            {
                RaiseError(RadioError.NoTracks);
            }
            
            return radioTrack;
        }

        /// <summary>
        /// When the repository has no data, the cache stays null, the lookup repeats on the next
        /// call, and each miss logs and raises DataError.
        /// </summary>
        private IRadioRequestData GetRadioRequestData(string stationId)
        {
            if (_radioRequestData == null || _radioRequestData.RadioInstanceId != stationId)
            {
                _radioRequestData = _repositoryProvider.Value.FetchRadioRequestData(stationId);

                if (_radioRequestData == null)
                {
                    Logger.Error("RadioPlaylistProvider", "GetRadioRequestData: radio request data for '{0}' not found", stationId);
                    RaiseError(RadioError.DataError);
                }
            }

            return _radioRequestData;
        }

        /// <summary>
        /// Fetches only on a cache miss or station change, but writes a found station back through
        /// UpdateRadioStation on every call. A missing station logs and raises DataError on each
        /// call.
        /// </summary>
        private IRadioStationData GetRadioStationData(string stationId)
        {
            if (_radioStationData == null || _radioStationData.RadioInstanceId != stationId)
            {
                _radioStationData = _repositoryProvider.Value.FetchRadioStation(stationId);
            }

            if (_radioStationData != null)
            {
                _repositoryProvider.Value.UpdateRadioStation(_radioStationData);
            }

            if (_radioStationData == null)
            {
                Logger.Error("RadioPlaylistProvider", "GetRadioRequestData: radio station data for '{0}' not found", stationId);
                RaiseError(RadioError.DataError);
            }

            return _radioStationData;
        }

        /// <summary>
        /// Does nothing without subscribers. Handlers run on the caller's thread, inside the
        /// semaphore when the caller holds it.
        /// </summary>
        private void RaiseError(RadioError error)
        {
            if (DataError != null)
            {
                DataError(this, new RadioErrorEventArgs(error, Mix));
            }
        }

        /// <summary>
        /// TracksRemaining is the repository's highest play index minus the current one. For
        /// example, max 20 at index 12 leaves 8, and no max gives 0. The station is then persisted
        /// with the new index and listened time.
        /// </summary>
        private void UpdateRadioStationOnTrackPlaying(IRadioStationData radioStationData, int playIndex)
        {
            var maxPlayIndex = _repositoryProvider.Value.GetMaxPlayIndex(radioStationData.RadioInstanceId);

            radioStationData.PlayIndex = playIndex;
            radioStationData.LastListenedDate = DateTime.UtcNow;
            radioStationData.TracksRemaining = maxPlayIndex.HasValue ? (maxPlayIndex.Value - playIndex) : 0;

            _repositoryProvider.Value.Update(radioStationData);
        }
    }
}
