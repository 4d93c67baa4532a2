namespace Nokia.Media.AudioAgent.Core
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;

    using Nokia.Media.AudioAgent.Core.Data.Types;
    using Nokia.Media.AudioAgent.Core.Models;
    using Nokia.Media.AudioAgent.Core.Player;
    using Nokia.Music.Types;

    /// <summary>
    /// A playlist provider that provides no tracks so that the agent can easily return a track
    /// in the TryGetNextTrack method that can then be deemed invalid by something in the system.
    /// This can be used, for example, when there's no network, the user is not logged in, the
    /// region doesn't allow a certain type of playback, etc.
    /// </summary>
    public class NoTrackPlaylistProvider : IPlaylistProvider
    {
        /// <summary>
        /// Never raised; a provider with no tracks has no data to fail on.
        /// </summary>
        public event EventHandler<RadioErrorEventArgs> DataError;

        public bool IsSharedMix
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// False so that playback through this provider is not blocked for lack of network.
        /// </summary>
        public bool RequiresNetworkConnection
        {
            get
            {
                return false;
            }
        }

        public string StationId
        {
            get
            {
                return null;
            }

            // Setters discard values so the getters always report no station.
            set
            {
                // ignore
            }
        }

        public IStationProvider StationProvider
        {
            get
            {
                return null;
            }

            set
            {
                // ignore
            }
        }

        public IEnumerable<IAudioTrack> TracksList
        {
            get
            {
                return Enumerable.Empty<IAudioTrack>();
            }
        }

        public Mix Mix
        {
            get
            {
                return null;
            }
        }

        IPlaybackRules IPlaylistProvider.Rules
        {
            get
            {
                // A new restrictive rule set is returned on each read; assigned rules are
                // discarded.
                return new NoTrackRules();
            }

            set
            {
                // ignore
            }
        }

        public void CompleteRadioUsages()
        {
        }

        /// <summary>
        /// Returns a null task rather than a completed one, so callers must check for null before
        /// awaiting.
        /// </summary>
        public Task<UserEvent> CreateUserEvent(IBackgroundAudioPlayer player, UserEventAction action, bool includePosition = true)
        {
            return null;
        }

        public Task<IRadioTrackData> GetFirstTrack(int index = -1)
        {
            // The task completes with null, meaning there is no first track whatever the index.
            return Task.FromResult<IRadioTrackData>(null);
        }

        public RadioError IsValidForPlayback(TagData tag)
        {
            // Every tag passes validation; stopping playback relies on there being no tracks at
            // all.
            return RadioError.None;
        }

        public Task LogUserEventAsync(IBackgroundAudioPlayer player, UserEventAction action)
        {
            return Task.FromResult<object>(null);
        }

        public Task<Types.RadioRecordPlaybackResult> RecordPlayback(IAudioTrack track)
        {
            return Task.FromResult(new Types.RadioRecordPlaybackResult(new RecentlyPlayedTrackData(), null));
        }

        /// <summary>
        /// Always true, so any tag handed to this provider is marked for replacement.
        /// </summary>
        public bool ReplaceMe(TagData tag)
        {
            return true;
        }

        public void TrackPlayed(TagData tag)
        {
        }

        /// <summary>
        /// Completes with null so the agent has no next track to play in any direction or repeat
        /// mode.
        /// </summary>
        public Task<IAudioTrack> TryGetNextTrack(IAudioTrack currentTrack, Direction direction, RepeatMode? loop)
        {
            return Task.FromResult<IAudioTrack>(null);
        }

        public Task UpdateRadioUsageData(IBackgroundAudioPlayer player, PlayEndReason endReason)
        {
            return Task.FromResult(0);
        }
    }
}
