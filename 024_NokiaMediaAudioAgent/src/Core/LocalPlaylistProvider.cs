namespace Nokia.Media.AudioAgent.Core
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using Microsoft.Phone.BackgroundAudio;
    using Nokia.Media.AudioAgent.Core.Data.Types;
    using Nokia.Media.AudioAgent.Core.Extensions;
    using Nokia.Media.AudioAgent.Core.Models;
    using Nokia.Media.AudioAgent.Core.Models.History;
    using Nokia.Media.AudioAgent.Core.Player;
    using Nokia.Media.AudioAgent.Core.Types;
    using Nokia.Music.Types;
    using Nokia.Service.Media.Types.Radio;
    using ZMedia;

    /// <summary>
    /// This is the playlist provider base class for any playlist playback via the background audio player
    /// </summary>
    public class LocalPlaylistProvider : PlaylistProviderBase, IPlaylistProvider
    {
        /// <summary>
        /// The repository provider for data access
        /// </summary>
        [Obsolete("Only required for NAC, so when that goes this can be removed.")]
        private readonly IRadioDataRepositoryProvider _repositoryProvider;

        /// <summary>
        /// Collection of indices to play, in shuffled or non-shuffled order
        /// </summary>
        private IList<int> _indices;

        /// <summary>
        /// IPlaybackRules to use for this provider.
        /// </summary>
        private IPlaybackRules _rules;

        /// <summary>
        /// Our collection of tracks.
        /// </summary>
        private IList<IAudioTrack> _tracks;

        /// <summary>
        /// Initializes a new instance of the LocalPlaylistProvider class.
        /// </summary>
        /// <param name="radioDataRepositoryProvider">The radio data repository provider</param>
        /// <param name="history">History object.</param>
        public LocalPlaylistProvider(IRadioDataRepositoryProvider radioDataRepositoryProvider, IHistory history)
            : base(history)
        {
            // This field is used only by UpdateRadioUsageData, which reads its Value on a
            // background task.
            this._repositoryProvider = radioDataRepositoryProvider;
        }

        /// <summary>
        /// Fires when things we don't expect happen.
        /// </summary>
        public event EventHandler<RadioErrorEventArgs> DataError;

        /// <summary>
        /// Gets or sets the ILocalPlaylistManager we want to use to get new sets of files.
        /// </summary>
        [Inject]
        public ILocalPlaylistManager Manager { get; set; }

        /// <summary>
        /// Gets or sets how many times in a row we failed to get a playback item.
        /// </summary>
        public int ConsecutivePlaybackErrorCount { get; set; }

        /// <summary>
        /// Gets a value indicating whether this is a shared mix.
        /// </summary>
        public bool IsSharedMix
        {
            get { return false; }
        }

        /// <summary>
        /// Gets a value indicating whether we require network
        /// </summary>
        public override bool RequiresNetworkConnection
        {
            get { return false; }
        }

        /// <summary>
        /// Gets or sets the IPlaybackRules to use for this station.
        /// </summary>
        public IPlaybackRules Rules
        {
            get
            {
                // Created lazily on first read; the setter ignores assignments, so local playback
                // always uses LocalRules.
                return this._rules ?? (this._rules = new LocalRules());
            }

            set
            {
            }
        }

        /// <summary>
        /// Gets or sets the ID of this station, provided by the web backend
        /// </summary>
        public string StationId
        {
            get { return null; }
            set { }
        }

        /// <summary>
        /// Gets or sets the provider used for updating the playlist
        /// </summary>
        public IStationProvider StationProvider
        {
            get { return null; }
            set { }
        }

        /// <summary>
        /// Gets the tracks list(possibly shuffled) of the requested local playlist
        /// </summary>
        public IEnumerable<IAudioTrack> TracksList
        {
            get
            {
                // The manager's play order is the source of truth; the cached track list is only
                // rebuilt when this order changes.
                var ind = this.Manager.GetPlayIndexes();
                if (ind != null)
                {
                    ////If the current playlist indexes don't match the
                    ////indexes used for the tracks list, regenerate it.

                    if (this._indices == null || !ind.SequenceEqual(this._indices))
                    {
                        this._indices = ind;
                        // The selector's index is the track's position in the manager's track
                        // data, not its play position.
                        var track_data = this.Manager.GetTrackData();

                        this._tracks =
                            track_data.Select(
                                (track, index) =>
                                    {
                                        // Deleted tracks are dropped, but they keep their slot in
                                        // the play indices, so TrackIndex values can have gaps.
                                        if (track.Deleted)
                                        {
                                            return null;
                                        }

                                        var audioTrack = track.ToAudioTrack(EnabledPlayerControls.All, this.Serialiser);
                                        // TrackIndex becomes the play position of this track; for
                                        // example, with play indices [2, 0, 1] the track at data
                                        // position 0 gets TrackIndex 1. A track missing from the
                                        // indices gets -1 and sorts first.
                                        audioTrack.Tag.TrackIndex = this._indices.IndexOf(index);
                                        return audioTrack;
                                    })
                                    .Where(track => track != null)
                                    .OrderBy(track => track.Tag.TrackIndex)
                                    .ToList();
                    }
                }

                // Stays null until the manager first returns play indices.
                return this._tracks;
            }
        }

        /// <summary>
        /// Gets the Mix object of the station in Now Playing. Should only be called if SharedConfig.IsRadioAvailable, as the track may not have valid wrm tag
        /// </summary>
        public Mix Mix
        {
            get { return null; }
        }

        /// <summary>
        /// Reset the flag so next playable can we counted again
        /// </summary>
        public void CompleteRadioUsages()
        {
        }

        /// <summary>
        /// Create a UserEvent signalling that the user has interacted with local playback
        /// </summary>
        /// <param name="player">The currently active audio player.</param>
        /// <param name="action">The type of event to create.</param>
        /// <param name="includePosition">Whether to include the playback position in the event</param>
        /// <returns>
        /// UserEvent signalling playback starting
        /// </returns>
        public override async Task<UserEvent> CreateUserEvent(IBackgroundAudioPlayer player, UserEventAction action, bool includePosition = true)
        {
            // The factory runs first so that common fields are filled even when no player is
            // supplied; with a null player the event has no target or product.
            var evt = await this.UserEventFactory.CreateUserEvent(includePosition);
            evt.Action = action;

            if (player != null)
            {
                var track = player.Track;

                if (track != null && track.Tag != null)
                {
                    // Prefers the player's duration and falls back to the tag's duration when the
                    // player reports zero or less.
                    var duration = player.Duration > TimeSpan.Zero ? player.Duration : track.Tag.Duration;
                    evt.Target = UserEventTarget.Track;
                    // An EndTrack event reports the full duration as its offset, because the
                    // position is not meaningful once the track has ended.
                    evt.Offset = action == UserEventAction.End ? (int)duration.TotalSeconds : (int)player.CurrentPosition.TotalSeconds;
                    evt.Product = new Product
                    {
                        Name = track.Title,
                        Performers = new[]
                        {
                            new Artist
                            {
                                Name = track.Artist
                            }
                        },
                        Duration = (int)duration.TotalSeconds,
                        TakenFrom = new Product
                        {
                            Name = track.Album
                        }
                    };
                }
                else
                {
                    // A player with no track or tag yields no event at all, unlike a null player.
                    return null; //Can't record event if there is no valid track
                }
            }

            return evt;
        }

        /// <summary>
        /// Fetches the first track from the playlist provider
        /// </summary>
        /// <param name="index">Optional index to start from</param>
        /// <returns>First track to play</returns>
        public async Task<IRadioTrackData> GetFirstTrack(int index = -1)
        {
            var plays = this.Manager.GetPlayIndexes();

            // Any negative index, including the default of -1, starts from the first play
            // position.
            if (index < 0)
            {
                index = 0;
            }

            var track = this.Manager.FetchNextLocalTrack(index, plays);
            return track.ToRadioTrack();
        }

        /// <summary>
        /// Is skip enabled?
        /// </summary>
        /// <returns>True/False</returns>
        public bool IsSkipEnabled()
        {
            return true;
        }

        /// <summary>
        /// Is this tag valid for playback?
        /// </summary>
        /// <param name="tag">The tag to check.</param>
        /// <returns>An error message if tag is invalid.</returns>
        public RadioError IsValidForPlayback(TagData tag)
        {
            return RadioError.None;
        }

        /// <summary>
        /// Record results of playing track
        /// </summary>
        /// <param name="track">track being played</param>
        /// <returns>
        /// Recently played track and radio usage data results
        /// </returns>
        public Task<RadioRecordPlaybackResult> RecordPlayback(IAudioTrack track)
        {
            //We need to send play events for local tracks as well, because RMR needs to know which artsits our users play.
            var recentlyPlayed = new RecentlyPlayedTrackData()
                {                    
                    ArtistName = track.Artist,
                    Name = track.Title,
                    PlayIndex = track.Tag.TrackIndex,
                    Artwork = track.AlbumArt != null ? track.AlbumArt.ToString() : null
                };

            // Usage data is tagged with the current application territory.
            var usageData = track.ToLocalUsageData(this.ApplicationCulture.Territory);
            return Task.FromResult(new RadioRecordPlaybackResult(recentlyPlayed, usageData));
        }
        
        /// <summary>
        /// Checks whether the tag should be replaced.
        /// </summary>
        /// <param name="tag">The tag to check</param>
        /// <returns>True/False</returns>
        public bool ReplaceMe(TagData tag)
        {
            // Any tag that is missing or not from a local source must be replaced by this
            // provider.
            return tag == null || tag.Type != MusicSourceType.Local;
        }

        /// <summary>
        /// Do any required operations after a track has been played
        /// </summary>
        /// <param name="tag">The track that has been played</param>
        public void TrackPlayed(TagData tag)
        {
        }

        /// <summary>
        /// Gets the next track in the list after the given one based on current play mode
        /// </summary>
        /// <param name="currentTrack">Previous track just played</param>
        /// <param name="direction">The direction of the next track. Next and previous</param>
        /// <param name="loop">Repeat mode</param>
        /// <returns>Next track to play</returns>
        public Task<IAudioTrack> TryGetNextTrack(IAudioTrack currentTrack, Direction direction, RepeatMode? loop)
        {
            // Without a tag there is no TrackIndex to step from, so nothing is returned.
            if (currentTrack == null || currentTrack.Tag == null)
            {
                return Task.FromResult<IAudioTrack>(null);
            }

            // Single repeat replays the same track object and skips all index handling.
            if (loop == RepeatMode.Single)
            {
                return Task.FromResult(currentTrack);
            }

            // Steps one play position from the current track; going back from 0 gives -1, which is
            // handled below.
            var currentIndex = direction == Direction.Forward ? currentTrack.Tag.TrackIndex + 1 : currentTrack.Tag.TrackIndex - 1;

            var plays = this.Manager.GetPlayIndexes();
            // Going back past the start wraps to the last play position when there is one;
            // otherwise the index is clamped to 0.
            if (currentIndex < 0)
            {
                currentIndex = 0;
                if (plays.Any() && direction == Direction.Back)
                {
                    currentIndex = plays.Count() - 1;
                }                
            }

            var track = this.Manager.FetchNextLocalTrack(currentIndex, plays);

            // Protected tracks are skipped one step at a time in the direction of travel. The loop
            // ends only when the manager returns a track that is not protected.
            while (track.IsProtected)
            {
                currentIndex += direction == Direction.Forward ? 1 : -1;
                track = this.Manager.FetchNextLocalTrack(currentIndex, plays);
            }

            // An empty TrackSource marks the end of the list rather than a playable track.
            if (!string.IsNullOrEmpty(track.TrackSource))
            {
                return Task.FromResult(track.ToAudioTrack(this.Rules.GetPlayerControls(), this.Serialiser));
            }

            // Any repeat mode other than null wraps to the other end: forward goes to the first
            // track, back goes to the last.
            if (loop != null)
            {
                var tdata = direction == Direction.Forward ? this.Manager.FetchNextLocalTrack(0, plays) : this.Manager.FetchLastLocalTrack(plays);

                // Compares only against an empty string; a null source passes this check.
                if (tdata.TrackSource != string.Empty)
                {
                    return Task.FromResult(tdata.ToAudioTrack(this.Rules.GetPlayerControls(), this.Serialiser));
                }
            }
            
            return Task.FromResult<IAudioTrack>(null); //No more items to play
        }

        /// <summary>
        /// Updates the repository with data about the track being played.
        /// </summary>
        /// <param name="player">The currently active audio player</param>
        /// <param name="endReason">Reason the track changed</param>
        /// <returns>Task to await completion</returns>
        public async Task UpdateRadioUsageData(IBackgroundAudioPlayer player, PlayEndReason endReason)
        {
            var track = player.Track;
            if (track != null)
            {
                // The repository write runs off the calling thread.
                await Task.Run(() =>
                {
                    // The duration on the last played song will always be 100%, even if that is not true. Player reports duration of the next track
                    // even though that is not the actual duration of the last track. So we have to calculate play percentage differently depending
                    // on end reason
                    var playPercentage = Math.Abs(track.Duration.TotalMilliseconds - 0d) > 0.01 ? (100d * player.CurrentPosition.TotalMilliseconds) / track.Duration.TotalMilliseconds : 0;
                    // A track that ended naturally is counted at its full length and at 100%.
                    // Otherwise the position reached is used.
                    var duration = endReason == PlayEndReason.TrackEnded ? track.Duration.TotalSeconds : player.CurrentPosition.TotalSeconds;
                    var percent = endReason == PlayEndReason.TrackEnded ? 100.0d : playPercentage;
                    var skipped = endReason == PlayEndReason.Skipped;
                    // Local usage is recorded with an empty station identifier and keyed by album.
                    this._repositoryProvider.Value.UpdateRadioUsage(string.Empty, track.Album, duration, percent, skipped);
                });
            }
        }
    }
}
