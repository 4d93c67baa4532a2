/*
 * Plays a stored offline radio mix: the constructor loads the saved station and its expiry from
 * the offline repository, and both then drive every later call. GetFirstTrack and TryGetNextTrack
 * first pass IsInvalid. They then pick a play index from mix history or the current tag, and
 * GetTrack walks Mix.RadioTracks from that index to the first product with a cached source. Errors
 * are reported through the DataError event rather than thrown. Usage, user events and playback
 * records are built from the player state and the matching product in Mix.RadioTracks.
 */
using System;
using Nokia.Music.Features.Extensions;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Nokia.Media.AudioAgent.Core.Data.Types;
using Nokia.Media.AudioAgent.Core.Extensions;
using Nokia.Media.AudioAgent.Core.Models.Logging;
using Nokia.Media.AudioAgent.Core.Player;
using Nokia.Media.AudioAgent.Core.Models.History;
using Nokia.Media.AudioAgent.Core.Types;
using Nokia.Media.MusicClient.Translations;
using Nokia.Music.Types;
using Nokia.Media.AudioAgent.Core.Models;
using Nokia.Service.Media.Types.Radio;
using Nokia.Utilities.Logging;

namespace Nokia.Media.AudioAgent.Core.Models.Radio
{
    public class OfflinePlaylistProvider : PlaylistProviderBase, IPlaylistProvider
    {
        private readonly IHistory _history;
        /// <summary>
        /// Stays null when loading fails; IsInvalid treats a null value as a data error, and a past
        /// value as an expired station.
        /// </summary>
        private DateTime? _expiration;

        [Inject]
        public IRadioDataRepositoryProvider RepositoryProvider { get; set; }

        public event EventHandler<RadioErrorEventArgs> DataError;

        public bool IsSharedMix
        {
            get { return !string.IsNullOrEmpty(Mix.ShareId); }
        }

        public override bool RequiresNetworkConnection
        {
            get { return !Mix.IsOffline; }
        }

        /// <summary>
        /// Gets or sets the rules.
        /// </summary>
        /// <value>The rules.</value>
        public IPlaybackRules Rules { get; set; }

        public string StationId
        {
            get { return Mix.Id; }
            set { Mix.Id = value; }
        }

        public IStationProvider StationProvider { get; set; }

        public IEnumerable<IAudioTrack> TracksList
        {
            get
            {
                // Builds the list from mix history entries that match this mix by PrivateEquals,
                // as selected by TailWhileDistinct with product id as the key. Each entry is
                // converted with the current player controls and offline tag data.
                return _history.Get(UserEventTarget.Mix)
                    .TailWhileDistinct(e => e.Mix != null && e.Mix.PrivateEquals(Mix), e => e.Product.Id)
                    .Select(e => e.Product.ToAudioTrack(Rules.GetPlayerControls(), GetTagData(e.Product)));
            }
        }

        public Mix Mix { get; private set; }

        public OfflinePlaylistProvider(Mix mix, IHistory history, IOfflineCore offlineRepo, IMusicClientLogger logger)
            : base(history)
        {
            _history = history;
            Mix = mix;
            ClientLogger = logger;

            if (Mix.RadioTracks.AnySafe() && _expiration.HasValue)
                return;

            try
            {
                // Replaces the passed mix with the stored station, which supplies the RadioTracks
                // and expiry that later calls use.
                var offlineData = offlineRepo.GetStationAndExpiry(mix);
                Mix = offlineData.Item1;
                _expiration = offlineData.Item2;
            }
            catch (Exception ex)
            {
                // A missing station does not throw out of the constructor; nulling both fields
                // makes IsInvalid raise DataError on first use.
                ClientLogger.Log(ex, ClientLogCategory.KnownException, false,
                    new KeyValuePair<string, string>("Message", "Attempted to play an offline mix that didn't exist."));
                Mix = null;
                _expiration = null;
            }
        }

        public void CompleteRadioUsages()
        {
            RepositoryProvider.Value.CompleteRadioUsages();
        }

        public async Task<IRadioTrackData> GetFirstTrack(int playIndex = -1)
        {
            if (IsInvalid()) return null;

            // -1 means resume, from history or from index 0.
            if (playIndex == -1)
                playIndex = GetStartingTrackIndex();

            // Wraps a resume index past the end, e.g. 10 tracks and a resume index of 10 gives 0.
            playIndex = playIndex % Mix.RadioTracks.Count;

            var track = await GetTrack(playIndex);

            if (track == null)
            {
                Logger.Error(this, "Could not find track at starting index {0}", playIndex);
                return null;
            }

            var radioTrack = track.ToRadioTrackData(null, Mix);

            // Passes whether the chosen track has a high-quality source.
            await CheckCacheForTrackIfOfflineAsync(radioTrack, track.HighQualitySource != null);

            return radioTrack;
        }

        public bool ReplaceMe(TagData tag)
        {
            // True when the tag does not belong to this offline mix: it is missing, it is not
            // offline, it has no mix string, or its deserialised mix differs.
            return (tag == null ||
                tag.PlaybackMode != RadioPlaybackMode.Offline ||
                string.IsNullOrEmpty(tag.MixString) ||
                !Mix.Deserialise(tag.MixString).PrivateEquals(Mix));
        }

        public void TrackPlayed(TagData tag)
        {

        }

        public async Task<IAudioTrack> TryGetNextTrack(IAudioTrack currentTrack, Direction direction, RepeatMode? loop)
        {
            if (IsInvalid()) return null;

            // Tag.TrackIndex holds the product's StationTrackIndex, so the next track is the next
            // station index. GetTrack may skip past uncached products.
            var playIndex = currentTrack.Tag.TrackIndex + 1;

            var track = await GetTrack(playIndex);

            if (track == null)
            {
                // Nothing playable from the next index to the end, so retry from the start. For
                // example, with indices 0..4 and current 4, index 5 finds nothing and index 0 is
                // tried.
                playIndex = 0;
                track = await GetTrack(playIndex);
            }

            if (track == null)
            {
                RaiseDataError(RadioError.NoTracks);
                return null;
            }

            return track.ToAudioTrack(Rules.GetPlayerControls(), GetTagData(track));
        }

        public async Task UpdateRadioUsageData(IBackgroundAudioPlayer player, PlayEndReason endReason)
        {
            var track = player.Track;
            // Guards against a zero duration. For example, 30 s into a 120 s track gives 25.
            var percentComplete = Math.Abs(player.Duration.TotalMilliseconds - 0) > 0.01
                ? ((100 * player.CurrentPosition.TotalMilliseconds) / player.Duration.TotalMilliseconds)
                : 0;

            // A completed track reports its full duration and 100 percent; any other end reason
            // reports the position reached.
            var playbackLength = endReason != PlayEndReason.Completed
                ? player.CurrentPosition.TotalSeconds : player.Duration.TotalSeconds;

            var percentCompleted = endReason != PlayEndReason.Completed ? percentComplete : 100;

            var skip = endReason == PlayEndReason.Skipped;
            // Mixes without an id are identified by their seeds as a NAC string.
            var seed = Mix.Id ?? Mix.Seeds.ToNacString();

            RepositoryProvider.Value.UpdateRadioUsage(track.Tag.EntityId, seed, playbackLength, percentCompleted, skip);
        }

        public RadioError IsValidForPlayback(TagData tag)
        {
            // Only the presence of a mix string is checked here.
            if (string.IsNullOrEmpty(tag.MixString))
            {
                return RadioError.BackgroundAudioError;
            }

            return RadioError.None;
        }

        public override async Task<UserEvent> CreateUserEvent(IBackgroundAudioPlayer player, UserEventAction action, bool includePosition = true)
        {
            var userEvent = await UserEventFactory.CreateUserEvent(true);
            userEvent.Action = action;

            // Without a player, the event carries only its action.
            if (player == null)
            {
                return userEvent;
            }

            var track = player.Track;

            // Callers must handle a null result when the player has no tagged track.
            if (track == null || track.Tag == null)
            {
                return null;
            }

            // Prefers the player's duration and falls back to the tag's duration while the player
            // reports none.
            var duration = player.Duration > TimeSpan.Zero ? player.Duration : track.Tag.Duration;
            userEvent.Target = UserEventTarget.Mix;
            // A skip records the whole duration as its offset; other actions record the current
            // position.
            userEvent.Offset = (int)(action == UserEventAction.Skip
                ? duration.TotalSeconds
                : player.CurrentPosition.TotalSeconds);
            userEvent.Mix = Mix;
            // CurrentTrack throws if the tag index is not in this mix's tracks.
            userEvent.Product = CurrentTrack(player.Track.Tag.TrackIndex);
            userEvent.DateTime = DateTime.UtcNow;

            return userEvent;
        }

        /// <summary>
        /// Builds the playback record and usage data for the specified track.
        /// </summary>
        /// <param name="track">The track.</param>
        /// <returns></returns>
        public async Task<RadioRecordPlaybackResult> RecordPlayback(IAudioTrack track)
        {
            if (track.IsFirstInMix())
            {
                // The first track of a mix also signals that radio startup has finished.
                Events.OnRadioStartupComplete.Raise(new RadioStartupEvent(DateTime.UtcNow, track.IsInitialFromService(), track.Tag));
            }

            var product = CurrentTrack(track.Tag.TrackIndex);
            var seed = Mix.Id ?? Mix.Seeds.ToNacString();

            var usageData = new RadioUsageData
            {
                EntityId = product.Id,
                ActionType = AnalyticsActionTypeEnum.OfflineRadioPlayback,
                HighQuality = product.HighQualitySource != null,
                RadioType = Mix.Type().ToRadioProviderType(),
                Seed = seed,
                TrackArtist = product.ArtistName,
                TrackName = product.Name,
                Territory = ApplicationCulture.Territory
            };

            return new RadioRecordPlaybackResult(CreatePlayedTrackData(track), usageData);
        }

        private void RaiseDataError(RadioError radioError)
        {
            // With no subscribers the error is dropped.
            if (DataError == null)
                return;

            DataError(this, new RadioErrorEventArgs(radioError, Mix, false));
        }

        private TagData GetTagData(Product product)
        {
            // The serialised mix lets ReplaceMe and IsValidForPlayback match this tag to the mix
            // later. TrackIndex carries StationTrackIndex, which TryGetNextTrack advances.
            return
            new TagData
            {
                EntityId = product.Id,
                        HighQuality = product.HighQualitySource != null,
                ParentalAdvisory = product.ParentalAdvisory,
                Duration = product.Duration.HasValue
                    ? new TimeSpan(0, 0, product.Duration.Value)
                                : TimeSpan.Zero,
                TrackIndex = product.StationTrackIndex,
                ArtistId = product.Performers.AnySafe() ? product.Performers[0].Id : null,
                Type = MusicSourceType.OfflineMix,
                PlaybackMode = RadioPlaybackMode.Offline,
                MixString = Mix.Serialise(),
                TrackType = TrackType.Normal
            };
        }

        private int GetStartingTrackIndex()
        {
            // Mixes with neither an id nor seeds resume from the newest offline history entry that
            // also has no id or seeds.
            if (Mix.Id == null && !Mix.Seeds.AnySafe())
            {
                var cachedAnything = _history.Get(UserEventTarget.Mix)
                    .Where(e => e.Mix != null && e.Mix.Id == null && e.Mix.Seeds == null && e.Mix.IsOffline).OrderByDescending(e => e.DateTime).FirstOrDefault();
                if (cachedAnything != null)
                {
                    // Resumes after the last played track, e.g. index 3 gives 4. GetFirstTrack
                    // wraps the result to the track count.
                    return cachedAnything.Product.StationTrackIndex + 1;
                }
            }
            else
            {
                // Other mixes resume from the first matching mix history entry. The order of
                // that entry depends on what the history returns.
                var lastPlayed = _history.Get(UserEventTarget.Mix).FirstOrDefault(e => e.Mix != null && e.Mix.PrivateEquals(Mix));
                if (lastPlayed != null && lastPlayed.Product != null)
                {
                    return lastPlayed.Product.StationTrackIndex + 1;
                }
            }

            return 0;
        }

        private bool IsInvalid()
        {
            if (Mix == null || !_expiration.HasValue)
            {
                RaiseDataError(RadioError.DataError);
                return true;
            }

            // Checked on each use, so a station that expires mid-session stops at the next track
            // request.
            if (_expiration < DateTime.UtcNow)
            {
                RaiseDataError(RadioError.RadioStationExpired);
                return true;
            }

            return false;
        }

        private async Task<Product> GetTrack(int playIndex)
        {
            // Rotates the list to start at position playIndex. For example, with indices 0..5 and
            // playIndex 2, the order is 2, 3, 4, 5, 0, 1.
            var before = Mix.RadioTracks.Take(playIndex);
            var minusBefore = Mix.RadioTracks.Skip(playIndex);
            var reorderedList = minusBefore.Concat(before);

            foreach (var product in reorderedList)
            {
                // Skips products whose station index is below playIndex, so in the example 0 and 1
                // are never returned. The caller handles restarting from 0.
                if (product.StationTrackIndex < playIndex)
                    continue;

                // Looks only in the local cache, never the network, before testing for a source.
                await CheckCacheForTrack(product, onlyFromCache: true);

                if ((product.HighQualitySource ?? product.StandardSource) != null)
                {
                    return product;
                }
            }
            return null;
        }

        private Product CurrentTrack(int index)
        {
            // Throws InvalidOperationException when no track has this station index.
            return Mix.RadioTracks.First(t => t.StationTrackIndex == index);
        }

        private RecentlyPlayedTrackData CreatePlayedTrackData(IAudioTrack track)
        {
            RecentlyPlayedTrackData playedTrackData = null;

            if (track != null)
            {
                var origin = Mix.Name;
                // Unnamed PlayMe mixes take the localised PlayMe label as their origin.
                if (origin == null && Mix.Type() == MusicSourceType.PlayMe)
                {
                    origin = Resource.PanoPlayMeButton;
                }

                var radioInstanceId = Mix.Id;
                if (radioInstanceId == null)
                {
                    // Mixes without an id fall back to a fixed PlayMe id, or to an empty string
                    // for other types.
                    radioInstanceId = Mix.Type() == MusicSourceType.PlayMe ? "playMeOfflineStation" : string.Empty;
                }

                playedTrackData = new RecentlyPlayedTrackData
                {
                    RadioInstanceId = radioInstanceId,
                    PlayIndex = track.Tag.TrackIndex,
                    Name = track.Title,
                    Artwork = track.AlbumArt != null ? track.AlbumArt.ToString() : null,
                    ArtistName = track.Artist,
                    EntityId = track.Tag.EntityId,
                    Origin = origin
                };
            }

            return playedTrackData;
        }
    }
}
