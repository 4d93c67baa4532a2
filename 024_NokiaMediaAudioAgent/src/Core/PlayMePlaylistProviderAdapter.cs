using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Nokia.Media.AudioAgent.Core.Data;
using Nokia.Media.AudioAgent.Core.Data.Common;
using Nokia.Media.AudioAgent.Core.Data.Types;
using Nokia.Media.AudioAgent.Core.Extensions;
using Nokia.Media.AudioAgent.Core.Models.CommonFeatures;
using Nokia.Media.AudioAgent.Core.Models;
using Nokia.Media.AudioAgent.Core.Models.Collections;
using Nokia.Media.AudioAgent.Core.Models.History;
using Nokia.Media.AudioAgent.Core.Models.Radio;
using Nokia.Media.AudioAgent.Core.Player;
using Nokia.Media.AudioAgent.Core.Types;
using Nokia.Media.MusicClient.Translations;
using Nokia.Music.Features.Data;
using Nokia.Music.Features.Errors;
using Nokia.Music.Features.Platform;
using Nokia.Music.Features.Playlists;
using Nokia.Music.Features.Utilities;
using Nokia.Music.Features.Utilities.Collections;
using Nokia.Music.Internal.Authorization;
using Nokia.Music.Private.Commands;
using Nokia.Music.Types;
using Nokia.Service.Media.Types.Radio;
using Nokia.Utilities.Logging;
using Nokia.Utilities.Network;
using Mix = Nokia.Music.Types.Mix;

namespace Nokia.Media.AudioAgent.Core
{
    /// <summary>
    /// Adapts the playlist provider for clients used on PlayMe.
    /// </summary>
    /// <remarks>
    /// This class encapsulates the collection and provider used for PlayMe mixes since these require a playlist. 
    /// This mirrors the PlaylistProviderAdapter which provides similar functionality for clients which do not require a number of items in advance.
    /// <see cref="PlaylistProviderAdapter">the playlist provider adapter class for other clients</see>
    /// </remarks>
    public class PlayMePlaylistProviderAdapter : PlaylistProviderBase, IPlaylistProvider
    {
        #region Fields

        private readonly ICommonDataContext _dataContext;
        private readonly IHighQualityModel _highQualityModel;
        private readonly IDeviceNetworkInformation _deviceNetworkInformation;
        private readonly IRadioDataRepositoryProvider _repositoryProvider;
        private Nokia.Music.Features.Playlists.IPlaylistProvider _playMePlaylistInternal;
        private Func<SoundQuality, Task<Nokia.Music.Features.Playlists.IPlaylistProvider>> _playlistProviderCtr;
        private SoundQuality _quality;
        private string _sessionId;

        #endregion
        #region Construction

        /// <summary>
        /// Initalise the PlayMePlaylistProviderAdapter object by providing <see cref="ICommonDataContext"/>, <see cref="IHighQualityModel"/> and <see cref="Mix"/> instances.
        /// </summary>
        /// <param name="radioDataRepositoryProvider">The repository provider to use for database access</param>
        /// <param name="dataContext">The data context</param>
        /// <param name="highQualityModel">The high quality model.</param>
        /// <param name="mix">The mix that this instance has been created for. This identifies the seeds, content and name of the radio station.</param>
        /// <param name="sessionId">The session id of the nac provider - used to fetch the starting track.</param>
        /// <param name="history">A collection of tracks that have been played in this session.</param>
        /// <param name="deviceNetworkInformation">The device network information.</param>
        public PlayMePlaylistProviderAdapter(
            IRadioDataRepositoryProvider radioDataRepositoryProvider, 
            ICommonDataContext dataContext, 
            IHighQualityModel highQualityModel,
            Mix mix, 
            string sessionId, 
            IHistory history,
            IDeviceNetworkInformation deviceNetworkInformation) :
            base(history)
        {
            if (dataContext == null)
            {
                throw new ArgumentNullException("dataContext");
            }
            if (highQualityModel == null)
            {
                throw new ArgumentNullException("highQualityModel");
            }
            if (mix == null)
            {
                throw new ArgumentNullException("mix");
            }
            _repositoryProvider = radioDataRepositoryProvider;
            _dataContext = dataContext;
            _highQualityModel = highQualityModel;
            _deviceNetworkInformation = deviceNetworkInformation;
            // Quality is worked out before the factory can run. It is worked out again before each
            // fetch to follow network and settings changes.
            InitialiseQuality();
            SessionId = sessionId;
            Mix = mix;
            _playlistProviderCtr =
                async quality =>
                {
                    var userId = await this.BackgroundAuthorisationProvider.GetUserIdAsync();

                    // A missing user id fails the whole initialisation, so no provider is created
                    // and the exception reaches the caller.
                    if (string.IsNullOrEmpty(userId))
                    {
                        throw new Exception("User Not Set");
                    }

                    var user = new Account.User(userId);
                 
                    // A shared mix is built from its share id, and any other mix from its seeds.
                    // Note that the two constructors take the session id and the quality in
                    // different positions.
                    return IsSharedMix
                        ? (Nokia.Music.Features.Playlists.IPlaylistProvider)
                            new Nokia.Music.Features.Playlists.PlayMePlaylistProvider(
                                new FeatureDispatcher(BackgroundDispatcher),
                                _dataContext,
                                MusicApiFactory.Create(),
                                user,
                                mix.ShareId,
                                _sessionId,
                                quality,
                                Mix.Name ?? Resource.PanoPlayMeButton,
                                false, new SerialisedPlaylistBufferFactory(this.Serialiser))
                        : new Nokia.Music.Features.Playlists.PlayMePlaylistProvider(
                            new FeatureDispatcher(BackgroundDispatcher),
                            _dataContext,
                            MusicApiFactory.Create(),
                            user,
                            quality,
                            Mix.Name ?? Resource.PanoPlayMeButton,
                            _sessionId,
                            false, new SerialisedPlaylistBufferFactory(this.Serialiser),
                            Mix.Seeds);
                };      

        }

        #endregion
        #region Events

        /// <summary>
        /// Occurs when a data error occurs when retrieving more radio tracks.
        /// </summary>
        public event EventHandler<RadioErrorEventArgs> DataError;
        #endregion

        #region Public properties

        /// <summary>
        /// Gets a value indicating whether [is shared mix].
        /// </summary>
        /// <value><c>true</c> if [is shared mix]; otherwise, <c>false</c>.</value>
        public bool IsSharedMix
        {
            // A mix counts as shared only when it has a non-empty share id.
            get
            {
                return !string.IsNullOrEmpty(Mix.ShareId);
            }
        }

        public Mix Mix { get; private set; }

        /// <summary>
        /// Replaces the factory used at the next lazy initialisation. A provider that already
        /// exists is not rebuilt.
        /// </summary>
        public Func<SoundQuality, Task<Nokia.Music.Features.Playlists.IPlaylistProvider>> PlaylistProviderConstructor
        {
            set
            {
                _playlistProviderCtr = value;
            }
        }

        /// <summary>
        /// Indicates whether this internet radio playlist provider requires there to be a connection to the internet.
        /// As these are all online clients this always returns true.
        /// </summary>
        public override bool RequiresNetworkConnection
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Rules governing the behaviour of the media transport controls.
        /// </summary>
        public IPlaybackRules Rules { get; set; }

        /// <summary>
        /// Gets or sets the session id.
        /// </summary>
        /// <value>The session id.</value>
        public string SessionId
        {
            get
            {
                // When a provider exists, its session id wins over the stored one, so both ids
                // stay in step after the service starts a new session.
                return GetSessionId(_playMePlaylistInternal);
            }
            private set
            {
                // A new session id drops the internal provider unless the provider already carries
                // that id. The next initialisation then builds a provider for the new session.
                if (_sessionId != value)
                {
                    _sessionId = value;
                    string playMeSessionId = GetSessionId(_playMePlaylistInternal);
                    if (playMeSessionId != _sessionId)
                    {
                        _playMePlaylistInternal = null;
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the station id.
        /// </summary>
        /// <value>The station id.</value>
        public string StationId { get; set; }

        /// <summary>
        /// Gets or sets the station provider.
        /// </summary>
        /// <value>The station provider.</value>
        public IStationProvider StationProvider { get; set; }

        /// <summary>
        /// Gets the tracks in this playlist.
        /// </summary>
        /// <value>The tracks list.</value>
        public IEnumerable<IAudioTrack> TracksList
        {
            get
            {
                return FetchCurrentStationSessionPlayHistory();
            }
        }

        public void CompleteRadioUsages()
        {
            _repositoryProvider.Value.CompleteRadioUsages();
        }
        #endregion
        #region Public methods

        /// <summary>
        /// Creates a full user event with associated target and playSessionId values from an input.
        /// </summary>
        /// <param name="player">An IBackgroundAudioPlayer instance to retrieve the track, duration and position from.</param>
        /// <param name="action">The initial user event upon which to build the full user event object.</param>
        /// <param name="includePosition">iOS hack for pausing in the NAC end point.</param>
        /// <returns>A UserEvent object with any fields populated.</returns>
        public override async Task<UserEvent> CreateUserEvent(IBackgroundAudioPlayer player, UserEventAction action, bool includePosition = true)
        {
            await InitalizeOnlinePlaylist();
            UserEvent userEvent = await UserEventFactory.CreateUserEvent(includePosition);
            userEvent.Action = action;
            // The session id is read after initialisation, so the event carries the live
            // provider's session.
            userEvent.PlaySessionId = GetSessionId(_playMePlaylistInternal);
            userEvent.Mix = Mix.Clone();
            userEvent.Mix.IsOffline = false;

            if (player != null)
            {
                var track = player.Track;
                if (track != null && track.Tag != null)
                {
                    // The player reports zero before the media opens, so the duration falls back
                    // to the length stored in the tag.
                    var duration = player.Duration > TimeSpan.Zero ? player.Duration : track.Tag.Duration;
                    userEvent.Target = UserEventTarget.Track;
                    // An end event reports the full duration as its offset, and any other event
                    // reports the current position. Both are cut to whole seconds, so 12.9 s
                    // becomes 12.
                    userEvent.Offset = (int)(action == UserEventAction.End ? duration.TotalSeconds : player.CurrentPosition.TotalSeconds);
                    userEvent.Product = new Music.Types.Product { Id = track.Tag.EntityId };
                }
                else
                {
                    // With a player but no tagged track there is nothing to target, so null is
                    // returned. A null player still gets an event with no target.
                    userEvent = null;
                }
            }

            return userEvent;
        }

        /// <summary>
        /// Retrieves the first <see cref="IAudioTrack"/> in the sequential list of tracks to play.
        /// </summary>
        /// <param name="playIndex">Optional parameter that overrides the play index from a previously saved track. Set this to a value less than zero to ignore.</param>
        /// <returns>The <see cref="IAudioTrack"/> that should be played next.</returns>
        public async Task<IRadioTrackData> GetFirstTrack(int playIndex = -1)
        {
            // Checking the network first stops a provider being built and a request being made
            // while offline. The caller gets null and a NetworkUnavailable error.
            if (!_deviceNetworkInformation.IsNetworkAvailable)
            {
                RaiseError(RadioError.NetworkUnavailable);
                return null;
            }

            InitialiseQuality();
            // Starting a station always resets the queue, so the first track is new and not left
            // over in the buffer.
            await InitalizeOnlinePlaylist(true);
      
            IPlaylistItem result = await _playMePlaylistInternal.NextAsync();
            // An error state is reported, but the item, possibly null, is still turned into a
            // track.
            if (_playMePlaylistInternal.ErrorState != GarvaToErrorState.None)
            {
                HandleErrorState(_playMePlaylistInternal.ErrorState);
            }

            return ToRadioTrack(result);
        }

        private void HandleErrorState(GarvaToErrorState errorState)
        {
            Logger.Warning(this, "Error from feature common: {0}", errorState);

            // Any other error state is only logged and raises no event.
            switch (errorState)
            {
                case GarvaToErrorState.NotConnected:
                    RaiseError(RadioError.NetworkUnavailable);
                    break;

                case GarvaToErrorState.ServiceIssue:
                    RaiseError(RadioError.ServiceUnavailable);
                    break;

                case GarvaToErrorState.LimitedConnectivity:
                    // A user without a subscription is reported as limited network access.
                    RaiseError(RadioError.NetworkLimited);
                    break;

                case GarvaToErrorState.Unexpected:
                case GarvaToErrorState.DiskFullError:
                case GarvaToErrorState.SslError:                    
                    RaiseError(RadioError.DataError);
                    break;
                
            }
        }

        /// <summary>
        /// Raises the error.
        /// </summary>
        /// <param name="error">The error.</param>
        private void RaiseError(RadioError error)
        {
            // The handler is copied to a local first, so an unsubscribe on another thread between
            // the null check and the call cannot cause a null call.
            var errorEvent = DataError;

            if (errorEvent != null)
            {
                errorEvent(this, new RadioErrorEventArgs(error, Mix, false));
            }
        }

        /// <summary>
        /// Is the specified track valid for playback?
        /// </summary>
        /// <param name="tag">The tag to determine playback validity for.</param>
        /// <returns>If the track specified is valid for playback on the current player, RadioError.None;
        /// otherwise, an error indicating why the track cannot be played.</returns>
        public RadioError IsValidForPlayback(TagData tag)
        {
            // There is nothing that can make a track invalid for playback.
            return RadioError.None;
        }

        /// <summary>
        /// Records the playback of a track.
        /// </summary>
        /// <param name="track">The IAudioTrack that the details of the Usage record need creating from.</param>
        public async Task<RadioRecordPlaybackResult> RecordPlayback(IAudioTrack track)
        {
            // This is the first ever track for playme - raise the event to log timings for start up.
            if(track.IsFirstInMix())
            {
                // The startup event is raised before any await, so the startup timing does not
                // include the playlist refresh.
                Events.OnRadioStartupComplete.Raise(new RadioStartupEvent(DateTime.UtcNow,true, track.Tag));
            }

            await InitalizeOnlinePlaylist();
            // The provider is refreshed before its session id is stamped on the track, so the
            // usage record carries the current session.
            await _playMePlaylistInternal.RefreshAsync();

            track.Tag.SessionId = GetSessionId(_playMePlaylistInternal);
            var playMeUsageData = track.ToRadioUsageData(ApplicationCulture.Territory, Mix.Seeds.ToNacString());
            // A mix with any artist seed counts as artist radio. A mix with no seeds, or no artist
            // seeds, counts as song garvato.
            playMeUsageData.RadioType = (Mix.Seeds != null && Mix.Seeds.Any(s => s.Type == SeedType.ArtistName))
                                            ? RadioProviderType.ArtistRadio
                                            : RadioProviderType.SongGarvaTo;

            return new RadioRecordPlaybackResult(CreatePlayedTrackData(track), playMeUsageData);
        }

        /// <summary>
        /// Is the track a candidate to be replaced in the queue?
        /// </summary>
        /// <param name="tag">The track tag data</param>
        /// <returns>True if it can be replaced</returns>
        public bool ReplaceMe(TagData tag)
        {
            //  We consider it replacable if the tag is null, it is not a Dynamic Radio type track
            //  or the sessionId in the track does not match the sessionId of this adapter.
            return tag == null || !tag.Type.IsDynamicType() || tag.SessionId != SessionId;
        }

        /// <summary>
        /// Marks a track as played. This will be called after RecordPlayback.
        /// </summary>
        /// <param name="tag">The track tag data.</param>
        public void TrackPlayed(TagData tag)
        {
            // Track played event handling operations: none specific to PlayMe
        }

        /// <summary>
        /// Tries to get next track.
        /// </summary>
        /// <param name="currentTrack">The current track. This is used to determine what the next track is in the playlist.</param>
        /// <param name="direction">The direction indicates whether the next track is being played from a skip forward or skip back.</param>
        /// <param name="loop">If set to RepeatMode.RepeatOne then the same track as currentTrack should be returned, otherwise the next track is returned.</param>
        /// <returns>The <see cref="IAudioTrack"/> that should be played next.</returns>
        public async Task<IAudioTrack> TryGetNextTrack(IAudioTrack currentTrack, Direction direction, RepeatMode? loop)
        {
            InitialiseQuality();
            await InitalizeOnlinePlaylist();
      
            IPlaylistItem result = await _playMePlaylistInternal.NextAsync();
            return ToAudioTrack(result);
        }

        /// <summary>
        /// Update the usage information for the currently playing track.
        /// </summary>
        /// <param name="player">The current player</param>
        /// <param name="endReason">The reason that the track ended</param>
        /// <returns></returns>
        public async Task UpdateRadioUsageData(IBackgroundAudioPlayer player, PlayEndReason endReason)
        {
            //  Obtain the current track
            var track = player.Track;
            if (track != null)
            {
                //  Need to ensure playlist is initialised before we can obtain the playsession and do the update
                await InitalizeOnlinePlaylist();

                // A zero duration would divide by zero, so any duration within 0.01 ms of zero
                // counts as 0%. Example: 90 s played of a 180 s track gives 50.0.
                var percentageLength = 
                    Math.Abs(player.Duration.TotalMilliseconds - 0.00) > 0.01
                        ? 100.0*player.CurrentPosition.TotalMilliseconds/player.Duration.TotalMilliseconds
                        : 0.0;

                //  Duration following skip, play completion or other events
                var timeSpent = endReason!=PlayEndReason.Natural ? player.CurrentPosition.TotalSeconds : player.Duration.TotalSeconds;
                //  Duration ratio from 0 to 100% - time in track played
                var percentDuration = endReason!=PlayEndReason.Natural ? percentageLength : 100.0; 
                // Only a skip is flagged as skipped. Other non-natural ends still count partial
                // time but are not marked as skips.
                var hasSkipped = endReason == PlayEndReason.Skipped;

                // Usage is recorded under the seeds string of the mix, matching the usage data
                // written in RecordPlayback.
                var dynamicRadioTrackData = Mix.Seeds.ToNacString();

                _repositoryProvider.Value.UpdateRadioUsage(track.Tag.EntityId, dynamicRadioTrackData, timeSpent, percentDuration, hasSkipped);
            }
        }

        #endregion
        #region Non-public methods

        private RecentlyPlayedTrackData CreatePlayedTrackData(IAudioTrack track)
        {
            RecentlyPlayedTrackData playedTrackData = null;
            if (track!=null)
            {
                // The instance id falls back from station, to session, to a fixed offline name, so
                // every play is given to some station.
                playedTrackData = new RecentlyPlayedTrackData
                {
                    RadioInstanceId = StationId ?? SessionId ?? "playMeOfflineStation",
                    PlayIndex = track.Tag.TrackIndex,
                    Name = track.Title,
                    Artwork = (track.AlbumArt != null) ? track.AlbumArt.ToString() : null,
                    ArtistName = track.Artist,
                    EntityId = track.Tag.EntityId,
                    Origin = RequiresNetworkConnection ? _playMePlaylistInternal.Name : Resource.PanoPlayMeButton
                };
            }
            return playedTrackData;
        }

        /// <summary>
        /// Fetches the recently played tracks of the current PlayMe session.
        /// </summary>
        /// <returns>The recently played tracks (for the current PlayMe seed/session/card).</returns>
        private IEnumerable<IAudioTrack> FetchCurrentStationSessionPlayHistory()
        {
            IList<IRecentlyPlayedTrackData> recentlyPlayedTracks =
                _repositoryProvider.Value.FetchRecentlyPlayedTracks(200);
            // Without a live provider or stored id, the history is read under the same fallback
            // instance id that CreatePlayedTrackData writes, so offline plays still match.
            string sessionId = GetSessionId(_playMePlaylistInternal) ?? "playMeOfflineStation";
            // Newest plays come first, and TakeWhile stops at the first play from another station,
            // so only the latest unbroken run for this session is kept. Each name, artist and
            // entity appears once, kept at its most recent play, and Reverse puts the list back
            // into play order. Example: plays A, B, A, X (X newest, from another station) give an
            // empty list. Plays X, A, B, A (A newest) give B then A.
            return
                recentlyPlayedTracks.OrderByDescending(x =>x.LastPlayedDate)
                     .TakeWhile(x=>x.RadioInstanceId == sessionId)
                    .GroupBy(track => new { track.Name, track.ArtistName, track.EntityId })
                    .Select(track => track.FirstOrDefault()).Reverse().ToList().Select(ToAudioTrack).ToList();
        }
        
        private string GetSessionId(Nokia.Music.Features.Playlists.IPlaylistProvider playlistProvider)
        {
            // If the playlist provider is a PlayMe playlist provider, get the session id from it.
            // We need to keep the AudioAgent session id and the feature common PlayMe session id in step, 
            // otherwise we get odd behaviour on nacstart when the end point has requested more
            // PlayMe tracks.
            var playMePlaylistProvider = playlistProvider as PlayMePlaylistProvider;
            if (playMePlaylistProvider != null)
            {
                return playMePlaylistProvider.SessionId;
            }

            // If the PlayMe provider is null, and the session id is empty, then the PlayMe station
            // had to be created offline; we need to signal this by returning an empty string to 
            // force the seeds to be passed to nacstart offline. Otherwise we return the session id.
            if(_sessionId==String.Empty)
            {
                return String.Empty;
            }

            return _sessionId;
        }

        private async Task InitalizeOnlinePlaylist(bool reset = false)
        {
            // The internal provider is built lazily, only once, and only for stations that need
            // the network. In every other case an existing provider is just reset on request.
            if (_playMePlaylistInternal == null && StationProvider.RequiresNetworkConnection)
            {
                // Use two stage init for sql repos
                await _dataContext.InitialiseAsync();

                // if the session id is not null then grab the session seeds 
                if (!string.IsNullOrEmpty(SessionId))
                {
                    // Seeds stored for this session replace the mix seeds, so a resumed session
                    // keeps playing from the seeds it started with.
                    var dynamicSessionData = await _dataContext.RetrieveDynamicSessionSeeds(SessionId);

                    // restore the seeds
                    Mix.Seeds = dynamicSessionData.Seeds;
                }

                // initialise playlists with the seed
                _playMePlaylistInternal = await _playlistProviderCtr(_quality);
                // Reset happens before InitialiseAsync, so a fresh start begins from an empty
                // queue and not from a saved buffer.
                if (reset)
                {
                    _playMePlaylistInternal.Reset();
                }
                await _playMePlaylistInternal.InitialiseAsync();
            }
            else
            {
                if(_playMePlaylistInternal!=null && reset)
                {    
                    _playMePlaylistInternal.Reset();
                }
            }
        }

        /// <summary>
        /// Initialises the quality setting based on networking available and quality settings
        /// </summary>
        private void InitialiseQuality()
        {
            _quality = _highQualityModel.ShouldUseHighQuality(RadioPlaybackMode.Streaming) ? SoundQuality.High : SoundQuality.Normal;
        }


        /// <summary>
        /// Converts an IPlaylistItem to an IAudioTrack.
        /// </summary>
        /// <param name="result">The result to convert.</param>
        /// <returns>The corresponding IAudioTrack.</returns>
        private IAudioTrack ToAudioTrack(IPlaylistItem result)
        {
            if (result == null)
            {
                return null;
            }

            // The quality flag shows the quality when the track is converted, not when it was
            // fetched.
            var isHighQuality = _quality == SoundQuality.High;

            return new NokiaAudioTrack
            {
                Tag = new TagData
                {
                    // Standard track attributes
                    Type = MusicSourceType.Radio,
                    StationId = StationId,
                    PlaybackMode = RequiresNetworkConnection ? RadioPlaybackMode.Streaming : RadioPlaybackMode.Offline,

                    // Playback attributes
                    ArtistId = result.ArtistId,
                    Duration = result.Duration,
                    EntityId = result.StoreId,
                    HighQuality = isHighQuality,
                    ParentalAdvisory = result.ParentalAdvisory,
                    TrackIndex = 1,
                    TrackType = TrackType.Normal,
                    SessionId = SessionId,
                    ShareId = Mix.ShareId
                },
                Source = result.Source, // Don't use the high quality source
                Title = result.Name,
                Artist = result.ArtistName,
                Album = result.AlbumName,
                AlbumArt = result.Artwork,
                Duration = result.Duration,
                PlayerControls = Rules.GetPlayerControls() // We need to ask the rules what controls we should have. This could restrict our controls based on network/recent trackcs.
            };
        }

        private IAudioTrack ToAudioTrack(IRecentlyPlayedTrackData recentlyPlayedTrack)
        {
            if (recentlyPlayedTrack == null)
            {
                return null;
            }

            return new NokiaAudioTrack()
            {
                Title = recentlyPlayedTrack.Name,
                Artist = recentlyPlayedTrack.ArtistName,
                Tag = new TagData 
                { 
                    StationId = recentlyPlayedTrack.RadioInstanceId,
                    EntityId = recentlyPlayedTrack.EntityId, 
                    PlaybackMode = RequiresNetworkConnection ? RadioPlaybackMode.Streaming : RadioPlaybackMode.Offline, 
                },
                AlbumArt = recentlyPlayedTrack.Artwork != null ? new System.Uri(recentlyPlayedTrack.Artwork, UriKind.RelativeOrAbsolute) : null
            };
        }

        private IRadioTrackData ToRadioTrack(IPlaylistItem result)
        {
            if (result == null)
            {
                return null;
            }

            return new RadioTrackData
            {
                AlbumName = result.AlbumName,
                ArtistId = result.ArtistId,
                ArtistName = result.ArtistName,
                Artwork = result.Artwork,
                Duration = (int)result.Duration.TotalSeconds,
                HighQualitySource = result.Source,
                Name = result.Name,
                ParentalAdvisory = result.ParentalAdvisory,
                Source = result.Source,
                PlayIndex = 1,
                EntityId = result.StoreId,
                SessionId = SessionId,
                RadioInstanceId = StationId ?? Mix.Seeds.ToCombinedString(),
                ShareId = Mix.ShareId
            };
        }

        #endregion
    }
}
