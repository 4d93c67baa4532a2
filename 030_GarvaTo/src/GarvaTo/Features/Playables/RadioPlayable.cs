/*
 * Represents a radio mix built from a seed collection, with thumbnails, share id, description and
 * streaming and offline flags. The flags and thumbnails go to and from the attribute JSON, and the
 * seed collection itself is the data JSON. The optional parameter hash lives on the seed
 * collection but is saved as an attribute. When asked whether to start, an equal mix that is
 * already active is resumed or ignored, unless it is an online dynamic mix; in that case
 * RemoveExistingSessionIfApplicable drops its dynamic station and new playback is requested.
 * OnStart and OnSkipForwards drive separate analytics timers for streaming and offline playback.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using GarvaTo.Features.Environment;
using GarvaTo.Features.RadioData;
using Nokia.Music.Internal;
using GarvaTo.Strings;
using Nokia.Music.Types;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using GarvaTo.Features.Player;
using GarvaTo.Features.Analytics.Collectors.Timers;

namespace GarvaTo.Features.Playables
{
    public sealed class RadioPlayable : Playable<SeedCollection>
    {
        /// <summary>
        /// Key names for the attribute JSON. BuildAttributes and ParseAttributes must use the same
        /// keys for a saved mix to read back.
        /// </summary>
        private const string IsStreamingKey = "IsStreaming";

        private const string IsOfflineModeKey = "IsOfflineMode";

        private const string Thumb50UriKey = "Thumb50Uri";

        private const string Thumb100UriKey = "Thumb100Uri";

        private const string Thumb200UriKey = "Thumb200Uri";

        private const string Thumb320UriKey = "Thumb320Uri";

        private const string Thumb640UriKey = "Thumb640Uri";

        private const string ShareIdKey = "ShareId";

        private const string DescriptionKey = "Description";

        private const string PreReleaseKey = "prerelease";

        private const string ParamHashKey = "paramhash";

        public bool PreRelease { get; private set; }

        public string Description { get; private set; }

        public string ShareId { get; private set; }

        public override bool SupportsTakingOffline { get { return true; } }

        public override bool SupportsSharing { get { return true; } }

        public RadioPlayable(String name, SeedCollection seedCollection, bool isStreaming, bool isOfflineMode, Uri thumb50, Uri thumb100, Uri thumb200, Uri thumb320, Uri thumb640, String shareId, String description, bool prerelease)
            : base(name)
        {
            this.IsOfflineDownload = isOfflineMode;
            this.IsStreaming = isStreaming;
            this.Data = seedCollection;
            this.Thumb50Uri = thumb50;
            this.Thumb100Uri = thumb100;
            this.Thumb200Uri = thumb200;
            this.Thumb320Uri = thumb320;
            this.Thumb640Uri = thumb640;
            this.ShareId = shareId;
            this.Description = description;
            this.PreRelease = prerelease;
        }

        public RadioPlayable(JObject json) : base(json) { }

        public Uri Thumb50Uri { get; private set; }

        public Uri Thumb100Uri { get; private set; }

        public Uri Thumb200Uri { get; private set; }

        public Uri Thumb320Uri { get; private set; }

        public Uri Thumb640Uri { get; private set; }

        public bool IsStreaming { get; private set; }
        
        public bool IsOfflineDownload { get; private set; }

        /// <summary>
        /// Writes every flag, thumbnail and text field even when it is null, so these keys are
        /// always present. The parameter hash is added only when the seed collection has a
        /// non-empty one.
        /// </summary>
        protected override JObject BuildAttributes()
        {
            var jsonObj = new JObject
            {
                {IsStreamingKey, new JValue(IsStreaming)},
                {IsOfflineModeKey, new JValue(IsOfflineDownload)},
                {Thumb50UriKey, new JValue(Thumb50Uri)},
                {Thumb100UriKey, new JValue(Thumb100Uri)},
                {Thumb200UriKey, new JValue(Thumb200Uri)},
                {Thumb320UriKey, new JValue(Thumb320Uri)},
                {Thumb640UriKey, new JValue(Thumb640Uri)},
                {ShareIdKey, new JValue(ShareId)},
                {DescriptionKey, new JValue(Description)},
                {PreReleaseKey, new JValue(PreRelease)}
            };

            if (!string.IsNullOrEmpty(Data?.ParameterHash))
            {
                jsonObj.Add(ParamHashKey, new JValue(Data.ParameterHash));
            }

            return jsonObj;
        }

        /// <summary>
        /// Reparses the data object through its compact JSON string, because SeedCollection.Parse
        /// takes text.
        /// </summary>
        protected override void ParseData(JObject json)
        {
            Data = SeedCollection.Parse(json.ToString(Formatting.None));
        }

        protected override void ParseAttributes(JObject json)
        {
            IsStreaming = json.Value<bool>(IsStreamingKey);

            IsOfflineDownload = json.Value<bool>(IsOfflineModeKey);

            ShareId = json.Value<string>(ShareIdKey);

            Description = json.Value<string>(DescriptionKey);

            PreRelease = json.Value<bool>(PreReleaseKey);

            Thumb50Uri = SafeUriCreate(json.Value<object>(Thumb50UriKey));

            Thumb100Uri = SafeUriCreate(json.Value<object>(Thumb100UriKey));

            Thumb200Uri = SafeUriCreate(json.Value<object>(Thumb200UriKey));

            Thumb320Uri = SafeUriCreate(json.Value<object>(Thumb320UriKey));

            Thumb640Uri = SafeUriCreate(json.Value<object>(Thumb640UriKey));

            // The hash is set on the seed collection, so Data must already be set when this runs.
            // A missing key sets it to null.
            Data.ParameterHash = json.Value<string>(ParamHashKey);
        }

        protected override JObject BuildData()
        {
            var jsonObj = new JObject();

            if (Data != null)
            {
                Data.WriteTo(jsonObj, false);
            }

            return jsonObj;
        }

        /// <summary>
        /// Returns only the streaming flag, share id and parameter hash. Thumbnails, description,
        /// pre-release and the offline flag are left out of this set.
        /// </summary>
        protected override JObject BuildEqualityAttributes()
        {
            return new JObject
            {
                {IsStreamingKey, new JValue(IsStreaming)},
                {ShareIdKey, new JValue(ShareId)},
                {ParamHashKey, new JValue(Data?.ParameterHash)}
            };
        }

        public override async Task<bool> ShouldStartNewPlayback(IPlayer player)
        {
            // An equal, already-active mix that is not online is never restarted. If both this
            // request and the current mix are offline downloads, or the player is paused, playback
            // resumes; otherwise the request is ignored. Either way the method returns false.
            if (IsMixAlreadyPlaying(player) && !IsMyMixOnline())
            {
                var activeIsOffline = IsOfflineDownload;
                // The cast yields null when the current playable is not a radio mix, so the
                // comparison with true then fails.
                var currentRadioPlayable = player.CurrentPlayable as RadioPlayable;
                if (currentRadioPlayable?.IsOfflineDownload == true && activeIsOffline)
                {
                    GarvaTo.Features.Utilities.Logging.Logger.Debug(this, "Asking for the same Offline mix to be played");
                    await player.Play();
                }
                else if (player.PlayerDetails.PlayerState == PlayerState.Paused)
                {
                    GarvaTo.Features.Utilities.Logging.Logger.Debug(this, "Starting from pause");
                    await player.Play();
                }
                else
                {
                    GarvaTo.Features.Utilities.Logging.Logger.Debug(this, "Playable is equal - ignoring");
                }

                return false;
            }

            return true;
        }

        public override void RemoveExistingSessionIfApplicable(IPlayer player, IMusicDataContext dataContext, ICurrentStoreConfiguration storeConfig)
        {
            // The dynamic station is removed only for an equal mix that is already active and
            // online. ShouldStartNewPlayback returns true in exactly that case.
            if (IsMixAlreadyPlaying(player) && IsMyMixOnline())
            {
                if (Data != null)
                {
                    dataContext.RemoveDynamicStation(Data);
                }
            }
        }

        private bool IsMyMixOnline()
        {
            // For a non-null seed collection, this is true when at least one seed is a
            // DynamicStream and the mix is streaming. A collection with no DynamicStream seed
            // gives false whatever IsStreaming holds.
            return Data?.Count(x => x.Type == SeedType.DynamicStream) != 0 &&
                    IsStreaming;
        }

        private bool IsMixAlreadyPlaying(IPlayer player)
        {
            // Paused, and any state other than Null, Closed, Error or Stopped, counts as active.
            // That is what lets ShouldStartNewPlayback resume a paused mix.
            return player.CurrentPlayable != null && Equals(player.CurrentPlayable, this) &&
                    player.PlayerDetails.PlayerState != PlayerState.Null &&
                    player.PlayerDetails.PlayerState != PlayerState.Closed &&
                    player.PlayerDetails.PlayerState != PlayerState.Error &&
                    player.PlayerDetails.PlayerState != PlayerState.Stopped;
        }

        public override void OnStart(IPlayer player, ITimingCollectorFactory timingCollectorFactory)
        {
            // Starts the streaming or the offline mix timer according to IsStreaming, then marks
            // both per-track timers as interrupted.
            timingCollectorFactory.GetCollector(IsStreaming ? UserEventTarget.PlaylistMixStreaming : UserEventTarget.PlaylistMixOffline).StartTiming();
            timingCollectorFactory.GetCollector(UserEventTarget.PlaylistFullTrack).TimingInterrupted();
            timingCollectorFactory.GetCollector(UserEventTarget.PlaylistInternalSong).TimingInterrupted();
        }

        public override void OnSkipForwards(IPlayer player, ITimingCollectorFactory timingCollectorFactory)
        {
            // With no current playable, only a warning is logged and no timer starts.
            if (Equals(player.CurrentPlayable, null))
            {
                GarvaTo.Features.Utilities.Logging.Logger.Warning(this, "Expected CurrentPlayable to be RadioPlayable, was {0}.",
                    player.CurrentPlayable);
                return;
            }

            // A skip in a streaming mix is timed as a full track, and a skip in an offline mix as
            // an internal song.
            UserEventTarget target = IsStreaming ? UserEventTarget.PlaylistFullTrack : UserEventTarget.PlaylistInternalSong;
            timingCollectorFactory.GetCollector(target).StartTiming();
        }
    }
}
