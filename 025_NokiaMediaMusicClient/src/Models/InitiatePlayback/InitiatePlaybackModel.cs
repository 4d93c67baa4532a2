using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Nokia.Media.AudioAgent.Core;
using Nokia.Media.AudioAgent.Core.Data.Interfaces;
using Nokia.Media.AudioAgent.Core.Data.Types;
using Nokia.Media.AudioAgent.Core.Extensions;
using Nokia.Media.AudioAgent.Core.InitiatePlayback;
using Nokia.Media.AudioAgent.Core.Models.Logging;
using Nokia.Media.AudioAgent.Core.Models.Radio;
using Nokia.Media.MusicClient.Converters;
using Nokia.Media.MusicClient.Models.Account;
using Nokia.Media.MusicClient.Models.Analytics;
using Nokia.Media.MusicClient.Models.Artist;
using Nokia.Media.MusicClient.Models.CommonFeatures;
using Nokia.Media.MusicClient.Models.Library;
using Nokia.Media.MusicClient.Models.Radio.Data;
using Nokia.Media.MusicClient.Models.Radio.Offline;
using Nokia.Media.MusicClient.Models.Radio.Player;
using Nokia.Media.MusicClient.Models.VoiceCommands;
using Nokia.Media.MusicClient.ViewModels.ErrorHandler;
using Nokia.Media.MusicClient.Translations;
using Nokia.Music;
using Nokia.Music.Features.Account;
using Nokia.Music.Features.UserOperations;
using Nokia.Music.Private;
using Nokia.Music.Types;
using Nokia.Service.Analytics;
using Nokia.Service.Media.Types.Radio;
using Nokia.Utilities.Logging;
using Nokia.Utilities.Network;
using Nokia.Utilities.Phone.Application;
using Nokia.Utilities.Phone.Navigation;
using LogLevel = Nokia.Service.Analytics.LogLevel;
using Nokia.Utilities.Phone.Notification;

namespace Nokia.Media.MusicClient.Models.InitiatePlayback
{
    #region IInitiatePlaybackModel

    /// <summary>
    /// Provides a model for initiating a playback.
    /// </summary>
    public class InitiatePlaybackModel : IInitiatePlaybackModel
    {
        private bool _initialised;
        private IResponseErrorHandler _responseErrorHandler;


        #region Dependancy Injections services


        /// <summary>
        /// Gets or sets the application dispatcher.
        /// </summary>
        /// <value>The application dispatcher.</value>
        [Nokia.Music.Annotations.Inject]
        public IApplicationDispatcherService ApplicationDispatcher { private get; set; }

        /// <summary>
        /// Gets or sets the artist to an image.
        /// </summary>
        /// <value>The artist to an image.</value>
        [Nokia.Music.Annotations.Inject]
        public IArtistToImage ArtistToImage { private get; set; }

        /// <summary>
        /// Gets or sets the client logger.
        /// </summary>
        /// <value>The client logger.</value>
        [Nokia.Music.Annotations.Inject]
        public IMusicClientLogger ClientLogger { get; set; }

        /// <summary>
        /// Gets or sets the device network information.
        /// </summary>
        /// <value>The device network information.</value>
        [Nokia.Music.Annotations.Inject]
        public IDeviceNetworkInformation DeviceNetworkInformation { private get; set; }

        /// <summary>
        /// Gets or sets the exception log.
        /// </summary>
        /// <value>The exception log.</value>
        [Nokia.Music.Annotations.Inject]
        public Nokia.Utilities.Exceptions.IExceptionLog ExceptionLog { private get; set; }

        /// <summary>
        /// Gets or sets the feature injection.
        /// </summary>
        /// <value>The feature injection.</value>
        [Nokia.Music.Annotations.Inject]
        public IFeatureInjection FeatureInjection { private get; set; }

        /// <summary>
        /// Gets or sets the media library.
        /// </summary>
        /// <value>The media library.</value>
        [Nokia.Music.Annotations.Inject]
        public IMediaLibrary MediaLibrary { private get; set; }

        /// <summary>
        /// Gets or sets the message box.
        /// </summary>
        /// <value>The message box.</value>
        [Nokia.Music.Annotations.Inject]
        public IMessageBox MessageBox { private get; set; }

        /// <summary>
        /// Gets or sets the music client analytics.
        /// </summary>
        /// <value>The music client analytics.</value>
        [Nokia.Music.Annotations.Inject]
        public IMusicClientAnalytics MusicClientAnalytics { private get; set; }

        /// <summary>
        /// Gets or sets the music client factory.
        /// </summary>
        /// <value>The music client factory.</value>
        [Nokia.Music.Annotations.Inject]
        public IMusicClientFactory MusicClientFactory { private get; set; }

        /// <summary>
        /// Gets or sets the navigation.
        /// </summary>
        /// <value>The navigation.</value>
        [Nokia.Music.Annotations.Inject]
        public INavigationModel Navigation { private get; set; }

        /// <summary>
        /// Gets or sets the Nmu user operation factory.
        /// </summary>
        /// <value>The Nmu user operation factory.</value>
        [Nokia.Music.Annotations.Inject]
        public INmuUserOperationFactory NmuUserOperationFactory { private get; set; }


        [Nokia.Music.Annotations.Inject]
        public IPlayerModel PlayerModel { private get; set; }

        /// <summary>
        /// Gets or sets the available stations.
        /// </summary>
        /// <value>The available stations.</value>
        [Nokia.Music.Annotations.Inject]
        public IRadioDataRepository RadioDataRepository { private get; set; }

        /// <summary>
        /// Gets or sets the sign in manager.
        /// </summary>
        /// <value>The sign in manager.</value>
        [Nokia.Music.Annotations.Inject]
        public ISignInManager SignInManager { private get; set; }

        /// <summary>
        /// Gets the offline radio.
        /// </summary>
        /// <value>The remote station.</value>
        [Nokia.Music.Annotations.Inject]
        public IOfflineRadio OfflineRadio { get; set; }

        /// <summary>
        /// Gets or sets the respons error handler.
        /// </summary>
        /// <value>The Respons error handler.</value>
        [Nokia.Music.Annotations.Inject]
        public IResponseErrorHandler ResponseErrorHandler
        {
            protected get
            {
                return _responseErrorHandler;
            }
            set
            {
                _responseErrorHandler = value;
            }
        }

        #endregion Dependancy Injections services


        #region Artist radio setting

        /// <summary>
        /// Allows the modification of the cache age of the image used while artist radio creation
        /// </summary>
        private int _artistCacheAgeDays = 365;

        #endregion Artist radio setting


        #region IInitiatePlaybackModel

        /// <summary>
        /// Determines whether playback is required when the specified navigation query string is provided.
        /// </summary>
        /// <param name="navigationQueryString">The navigation query string.</param>
        /// <returns>
        ///   <c>true</c> if the playback required; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsPlaybackRequired(IDictionary<string, string> navigationQueryString)
        {
            InitiatePlaybackType initiatePlaybackType = GetInitiatePlaybackType(navigationQueryString);
            return initiatePlaybackType != InitiatePlaybackType.None;
        }

        /// <summary>
        /// Changes the play index.
        /// </summary>
        /// <param name="trackIndex">Index of the track.</param>
        public void ChangePlayIndex(int trackIndex)
        {
            // The index change runs on the calling thread; only navigation is marshalled to the
            // UI.
            PlayerModel.ChangePlayIndex(trackIndex);

            ApplicationDispatcher.UiDispatch(() => Navigation.NavigateTo("/Pages/Player/Player.xaml"));
        }

        /// <summary>
        /// Play Radio on start, this is for when user presses Play from the start tile.
        /// </summary>
        public async Task<bool> Play(Nokia.Service.Media.Types.Radio.IRadioStation station)
        {
            if (station != null)
            {
                // Offline stations skip the network and account checks. A station that is still
                // downloading sends the user to the download page and counts as handled.
                if (station.IsOffline)
                {
                    if (IsRadioStationDownloading(station.ToMix()))
                    {
                        return true;
                    }
                    else
                    {
                        return await PlayRadioStation(station.ToMix()).ConfigureAwait(false);
                    }
                }

                // ensure we are in a state that can play the mix
                if (NetworkUnAvailable())
                {
                    return false;
                }

                // Check if the current station is an identity mix
                PreviewRadioStation preview = station as PreviewRadioStation;

                // Different flow if the preview is for "Play Me" or a more structured radio.
                IUserOperation operation;
                if (preview != null)
                {
                    operation = NmuUserOperationFactory.CreateNmuActivationRadioOperation(
                        requirement: AccountStateRequirement.None,
                        onSuccess: async (accountInfo) =>
                        {
                            await Task.Run(() =>
                            {
                                ApplicationDispatcher.UiDispatch(() =>
                                    {
                                        // Play the under lying mix.
                                        PlayRadioStation(preview.ToMix());
                                    });
                            });
                        });
                }
                else
                {
                    operation = NmuUserOperationFactory.CreateNmuActivationRadioOperation(
                        requirement: AccountStateRequirement.None,
                        onSuccess: async (accountInfo) =>
                        {
                            await Task.Run(() =>
                            {
                                ApplicationDispatcher.UiDispatch(() =>
                                    {
                                            // Play the under lying mix.
                                        PlayRadioStation(station);
                                    });
                            });
                        });
                }

                // The result of activation is ignored and the method returns true even when
                // activation fails.
                await FeatureInjection.AccountInstance.ToStateAsync(operation).ConfigureAwait(false);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Play Mix on start, this is for when user presses Play from the start tile.
        /// </summary>
        public async Task<bool> Play(Mix mix,
            HistorySettings historySettings = HistorySettings.RecordAccurately)
        {
            // A null mix falls through to the network check.
            if (mix != null && mix.IsOffline)
            {
                return await this.PlayRadioStation(mix, historySettings).ConfigureAwait(false);
            }

            // ensure we are in a state that can play the mix
            if (NetworkUnAvailable())
            {
                return false;
            }

            var operation =
                NmuUserOperationFactory.CreateNmuActivationRadioOperation(
                    requirement: AccountStateRequirement.None);

            // Account activation must succeed before the mix is played; on failure the mix is not
            // attempted.
            bool successfulInit =
                    await FeatureInjection.AccountInstance.ToStateAsync(operation).ConfigureAwait(false);

            return successfulInit &&
                   await this.PlayRadioStation(mix, historySettings).ConfigureAwait(false);
        }


        /// <summary>
        /// Plays the music from navigation query string async.
        /// </summary>
        /// <param name="navigationQueryString">The navigation query string.</param>
        /// <returns></returns>
        public async Task<bool> PlayFromNavigationQueryStringAsync(IDictionary<string, string> navigationQueryString)
        {
            InitiatePlaybackType initiatePlaybackType = GetInitiatePlaybackType(navigationQueryString);

            // The background player track is synced before dispatch so that every branch sees the
            // current player state.
            PlayerModel.SyncBackgroundPlayerTrack();

            if (initiatePlaybackType == InitiatePlaybackType.ArtistRadio || initiatePlaybackType == InitiatePlaybackType.Radio)
            {
                // The artist radio branch is awaited without ConfigureAwait(false), unlike the
                // other branches.
                return await InitiateMixPlayFromQueryString(navigationQueryString);
            }

            if (initiatePlaybackType == InitiatePlaybackType.HistoryPlayback)
            {
                return await InitiateNowPlayingItemPlayback(navigationQueryString).ConfigureAwait(false);
            }

            if (initiatePlaybackType == InitiatePlaybackType.DeepLinkRadioStation)
            {
                return await InitiateDeepLinkRadioStationPlayback(navigationQueryString).ConfigureAwait(false);
            }

            if (initiatePlaybackType == InitiatePlaybackType.PlayMe)
            {
                WasPlaymeInitiatedByVoiceCommand(navigationQueryString);

                return await InitiatePlayMePlayback().ConfigureAwait(false);
            }

            if (initiatePlaybackType == InitiatePlaybackType.MixShare)
            {
                return await InitiateMixSharePlayback(navigationQueryString).ConfigureAwait(false);
            }

            if (initiatePlaybackType == InitiatePlaybackType.OfflinePlayMe)
            {
                return await InitiateOfflinePlayMePlayback().ConfigureAwait(false);
            }

            // The remaining types are library playback. A failed start shows the deleted-track
            // message, but the None type does neither.
            bool initiated = false;
            if (initiatePlaybackType != InitiatePlaybackType.None)
            {
                string name;
                int startIndex;
                bool isShuffled;
                string trackName;

                switch (initiatePlaybackType)
                {
                    case InitiatePlaybackType.LocalMediaAlbum:
                        GetLocalMediaParameters(navigationQueryString, out name, out startIndex, out isShuffled);
                        initiated = InitiateAlbumPlayback(name, isShuffled, startIndex);
                        break;

                    case InitiatePlaybackType.LocalMediaArtist:
                        GetLocalMediaParameters(navigationQueryString, out name, out startIndex, out isShuffled);
                        initiated = InitiateArtistPlayback(name, isShuffled, startIndex);
                        break;

                    case InitiatePlaybackType.LocalMediaGenre:
                        GetLocalMediaParameters(navigationQueryString, out name, out startIndex, out isShuffled);
                        initiated = InitiateGenrePlayback(name, isShuffled, startIndex);
                        break;

                    case InitiatePlaybackType.LocalMediaPlaylist:
                        GetLocalMediaParameters(navigationQueryString, out name, out startIndex, out isShuffled);
                        initiated = InitiatePlaylistPlayback(name, isShuffled, startIndex);
                        break;

                    case InitiatePlaybackType.LocalMediaTracks:
                        GetCollectionLocalMediaParameters(navigationQueryString, out name, out startIndex, out isShuffled, out trackName);
                        initiated = InitiateCollectionPlayback(startIndex, isShuffled, trackName);
                        break;

                    case InitiatePlaybackType.NowPlayingItem:
                        initiated = await InitiateNowPlayingItemPlayback(navigationQueryString).ConfigureAwait(false);
                        break;
                }

                // This navigation runs on the continuation thread, not through the UI dispatcher.
                if (initiated)
                {
                    Navigation.NavigateTo("/Pages/Player/Player.xaml");
                }
                else
                {
                    // display message that the previously played track has been deleted
                    MessageBox.BeginShow(Nokia.Media.MusicClient.Translations.Resource.RecentlyPlayedTrackDeletedMessageTitle, Nokia.Media.MusicClient.Translations.Resource.RecentlyPlayedTrackDeletedMessageBody, new[] { Translations.Resource.MessageBoxOkButton });
                }
            }

            return initiated;
        }


        /// <summary>
        /// Plays the local media.
        /// </summary>
        /// <param name="type">The type.</param>
        /// <param name="mediaId">The media id.</param>
        /// <param name="isShuffled">if set to <c>true</c> [is shuffled].</param>
        /// <param name="startIndex">The start index.</param>
        /// <param name="parentMediaId">The parent media id.</param>
        /// <returns></returns>
        public bool PlayLocalMedia(LocalMediaPlaybackType type, ulong mediaId, bool isShuffled, int startIndex, ulong? parentMediaId = null)
        {
            EnsureRadioPlaybackStopped();

            return PlayerModel.Play(type, mediaId, isShuffled, startIndex, parentMediaId);
        }

        #endregion IInitiatePlaybackModel


        #region IBootstrapModel

        /// <summary>
        /// Pres boot radio if the feature force radio open has been enabled.
        /// </summary>
        public void PreBootRadioIfPossible()
        {
            // Pre-boot runs at most once for each instance. There is no lock, so concurrent first
            // calls are not guarded.
            if (_initialised == false)
            {
                _initialised = true;
                this.PlayerModel.PreBoot();
            }
        }

        #endregion IBootstrapModel

        /// <summary>
        /// Gets the artists from the query string.
        /// </summary>
        /// <param name="navigationQueryString">The navigation query string.</param>
        /// <returns></returns>
        private static string GetArtists(IEnumerable<KeyValuePair<string, string>> navigationQueryString)
        {
            // Returns null when no key starts with "Artists", because the default pair has a null
            // value.
            return navigationQueryString.FirstOrDefault(q => q.Key.StartsWith("Artists")).Value;
        }

        /// <summary>
        /// Gets the type of the initiate playback.
        /// </summary>
        /// <param name="navigationQueryString">The navigation query string.</param>
        /// <returns></returns>
        private static InitiatePlaybackType GetInitiatePlaybackType(IEnumerable<KeyValuePair<string, string>> navigationQueryString)
        {
            // Keys are matched by prefix, and the first match in enumeration order is used.
            KeyValuePair<string, string> initiatePlaybackTypeQueryString =
                navigationQueryString.FirstOrDefault(q => q.Key.StartsWith("HistoryPlaybackContainerType"));

            if (string.IsNullOrEmpty(initiatePlaybackTypeQueryString.Key) == false)
            {
                InitiatePlaybackType initiatePlaybackType;
                try
                {
                    // Parsing ignores case. An unknown or empty value maps to None, so no playback
                    // is attempted.
                    initiatePlaybackType = (InitiatePlaybackType)Enum.Parse(
                    typeof(InitiatePlaybackType), initiatePlaybackTypeQueryString.Value, true);
                }
                catch (Exception)
                {
                    initiatePlaybackType = InitiatePlaybackType.None;
                }

                return initiatePlaybackType;
            }

            return InitiatePlaybackType.None;
        }

        /// <summary>
        /// Gets a value indicating whether this instance is shuffled.
        /// </summary>
        /// <param name="navigationQueryString">The navigation query string.</param>
        private static bool GetIsShuffled(IEnumerable<KeyValuePair<string, string>> navigationQueryString)
        {
            KeyValuePair<string, string> playbackIsShuffledQueryString = navigationQueryString.FirstOrDefault(q =>
                q.Key.StartsWith("HistoryPlaybackIsShuffled"));

            if (string.IsNullOrEmpty(playbackIsShuffledQueryString.Key) == false)
            {
                bool isShuffled;
                // An unparsable value leaves shuffle off.
                bool.TryParse(playbackIsShuffledQueryString.Value, out isShuffled);
                return isShuffled;
            }

            return false;
        }

        /// <summary>
        /// Gets the Mix Share Id From NavigationQueryString for Play Me From different Place of the Phone
        /// </summary>
        /// <param name="navigationQueryString">The navigation query string.</param>
        /// <returns></returns>
        private static string GetMixShareIdForPlayMe(IEnumerable<KeyValuePair<string, string>> navigationQueryString)
        {
            return navigationQueryString.FirstOrDefault(q => q.Key.StartsWith("HistoryPlaybackRadioStationId")).Value;
        }

        /// <summary>
        /// Gets the type of the now playing item.
        /// </summary>
        /// <param name="navigationQueryString">The navigation query string.</param>
        private static MusicSourceType GetNowPlayingItemType(IEnumerable<KeyValuePair<string, string>> navigationQueryString)
        {
            var radioTypeQueryString = navigationQueryString.FirstOrDefault(q => q.Key == "RadioType");
            // The key is compared exactly here, unlike the prefix matches used elsewhere.
            if (radioTypeQueryString.Key != null)
            {
                return (MusicSourceType)Enum.Parse(typeof(MusicSourceType), radioTypeQueryString.Value, true);
            }

            return MusicSourceType.Unknown;
        }

        /// <summary>
        /// Gets the radio station id.
        /// </summary>
        /// <param name="navigationQueryString">The navigation query string.</param>
        private static string GetRadioStationId(IEnumerable<KeyValuePair<string, string>> navigationQueryString)
        {
            return navigationQueryString.FirstOrDefault(q => q.Key.StartsWith("HistoryPlaybackRadioStationId")).Value;
        }

        /// <summary>
        /// Gets a value indicating the start index.
        /// </summary>
        /// <param name="navigationQueryString">The navigation query string.</param>
        private static int GetStartIndex(IEnumerable<KeyValuePair<string, string>> navigationQueryString)
        {
            KeyValuePair<string, string> playbackStartIndexQueryString = navigationQueryString.FirstOrDefault(q =>
                q.Key.StartsWith("HistoryPlaybackStartIndex"));

            if (string.IsNullOrEmpty(playbackStartIndexQueryString.Key) == false)
            {
                int startIndex;
                // An unparsable index gives 0, so playback starts at the first track.
                int.TryParse(playbackStartIndexQueryString.Value, out startIndex);
                return startIndex;
            }

            return 0;
        }

        /// <summary>
        /// Gets the name of the track.
        /// </summary>
        /// <param name="navigationQueryString">The navigation query string.</param>
        /// <returns></returns>
        private static string GetTrackName(IDictionary<string, string> navigationQueryString)
        {
            string trackName = null;
            // ContainsKey needs the exact key, while the lookup below matches by prefix; both have
            // to agree for a name to be read.
            if (navigationQueryString.ContainsKey("HistoryPlaybackCollectionTrackName"))
            {
                var trackNameQueryString = navigationQueryString.FirstOrDefault(q =>
                    q.Key.StartsWith("HistoryPlaybackCollectionTrackName"));

                trackName = trackNameQueryString.Value;
                // When unescaping fails the raw value is kept silently.
                try
                {
                    trackName = Uri.UnescapeDataString(trackNameQueryString.Value);
                }
                catch
                {
                    // Do Nothing
                }
            }

            return trackName;
        }

        /// <summary>
        /// Gets if the radio station is offline or not
        /// </summary>
        /// <param name="navigationQueryString">The navigation query string.</param>
        private static bool IsOffline(IEnumerable<KeyValuePair<string, string>> navigationQueryString)
        {
            // A missing key means online. A value that is not "true" or "false" makes bool.Parse
            // throw.
            var isOfflineQueryString = navigationQueryString.FirstOrDefault(q => q.Key.StartsWith("IsOffline"));

            if (isOfflineQueryString.Value == null)
            {
                return false;
            }

            return bool.Parse(isOfflineQueryString.Value);
        }

        /// <summary>
        /// Initiates the mix playback due to navigation to artist radio creation page.
        /// </summary>
        /// <param name="navigationQueryString">The navigation query string.</param>
        private async Task<bool> InitiateMixPlayFromQueryString(IDictionary<string, string> navigationQueryString)
        {
            // Any key starting with "Mix" is taken as the serialised seed mix, which is unescaped
            // before being deserialised.
            var seedQueryString = navigationQueryString.FirstOrDefault(q => q.Key.StartsWith("Mix"));
            if (seedQueryString.Value != null)
            {
                string seedMixAsString = Uri.UnescapeDataString(seedQueryString.Value);
                Mix seedMix = Mix.Deserialise(seedMixAsString);

                // A deleted offline mix is reported before account activation, so no sign-in
                // happens for a station that cannot play.
                if (seedMix.IsOffline && !OfflineRadio.Exists(seedMix))
                {
                    MessageBox.BeginShow(Nokia.Media.MusicClient.Translations.Resource.OfflineStationDeletedMessageTitle, Nokia.Media.MusicClient.Translations.Resource.OfflineStationDeletedMessageBody, new[] { Translations.Resource.MessageBoxOkButton });
                    return false;
                }
                else
                {
                    var operation =
                        NmuUserOperationFactory.CreateNmuActivationRadioOperation(
                            requirement: AccountStateRequirement.None);

                    var navigationSuccess = await FeatureInjection.AccountInstance.ToStateAsync(operation).ConfigureAwait(false);
                    if (navigationSuccess)
                    {
                        return await PlayRadioStation(seedMix).ConfigureAwait(false);
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Builds a station from a set of artist names and builds some image art work for the title.
        /// </summary>
        /// <param name="radioArtists">List of seed artists.</param>
        private async Task<Mix> BuildStationFromArtists(List<string> radioArtists)
        {
            // The title is localised from the artist list; the seeds keep the list order, and that
            // order also decides which artist's image is tried first.
            var mix = new Mix { Name = ArtistListToTitleConverter.ArtistListToLocalisedString(radioArtists) };

            mix.Seeds = new SeedCollection(radioArtists.Select(Seed.FromArtistName).ToArray());

            var artwork = await DoDetermineArtwork(radioArtists, 0).ConfigureAwait(false);

            if (artwork != null)
            {
                mix.Thumb200Uri = artwork;
            }

            return mix;
        }

        /// <summary>
        /// Recursive method to determine the artwork of the mix
        /// </summary>
        /// <param name="artists">the artists in the radio station, also holding the currently tried one at [i]</param>
        /// <param name="i">index of the currently tried artist</param>
        /// <returns></returns>
        private async Task<Uri> DoDetermineArtwork(IList<string> artists, int i)
        {
            // Tries artists in order and returns the first image found. For ["A","B"], when A has
            // no image B is used. A blank name stops the search and returns null instead of moving
            // on.
            if (artists != null && i < artists.Count)
            {
                string artist = artists[i];

                if (!string.IsNullOrWhiteSpace(artist))
                {
                    string artistImageUrl = await ArtistToImage.GetArtistImageAsync(
                        artistId: null,
                        artistName: artist,
                        width: 200,
                        height: 200,
                        cacheAgeDays: _artistCacheAgeDays).ConfigureAwait(false);

                    if (artistImageUrl == null)
                    {
                        return await DoDetermineArtwork(artists, i + 1).ConfigureAwait(false);
                    }
                    else
                    {
                        // RelativeOrAbsolute keeps a relative image path from throwing.
                        return new Uri(artistImageUrl, UriKind.RelativeOrAbsolute);
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Ensures the radio playback is stopped.
        /// </summary>
        private void EnsureRadioPlaybackStopped()
        {
            // Only an active radio session is stopped, so local playback replaces it. Local
            // playback already in progress is left to the player model.
            if (PlayerModel.HasActiveRadioInstance && PlayerModel.State.IsAnActiveState())
            {
                PlayerModel.Stop();
            }
        }

        private void GetCollectionLocalMediaParameters(IDictionary<string, string> navigationQueryString, out string name, out int startIndex, out bool isShuffled, out string trackName)
        {
            name = GetItemName(navigationQueryString);
            trackName = GetTrackName(navigationQueryString);
            startIndex = GetStartIndex(navigationQueryString);
            isShuffled = GetIsShuffled(navigationQueryString);
        }

        /// <summary>
        /// Gets the name of the item.
        /// </summary>
        /// <param name="navigationQueryString">The navigation query string.</param>
        private string GetItemName(IEnumerable<KeyValuePair<string, string>> navigationQueryString)
        {
            KeyValuePair<string, string> playbackItemNameQueryString = navigationQueryString.FirstOrDefault(q =>
                q.Key.StartsWith("HistoryPlaybackItemName"));

            string unescapedName = playbackItemNameQueryString.Value;
            // The value may arrive escaped or unescaped. When unescaping throws, the raw value is
            // kept. A missing key gives null, which fails to match any library item.
            try
            {
                unescapedName = Uri.UnescapeDataString(playbackItemNameQueryString.Value);
            }
            catch (Exception exception)
            {
                ClientLogger.LogAsync(exception, ClientLogCategory.MusicClient);
                // An exception here indicates that PlaybackItemName is *NOT* escaped,
                // which could happen due to code updates. Simiply use the unescaped value
                // (which actually is unescaped).
            }

            return unescapedName;
        }

        /// <summary>
        /// Gets the local media parameters.
        /// </summary>
        /// <param name="navigationQueryString">The navigation query string.</param>
        /// <param name="name">The name.</param>
        /// <param name="startIndex">The start index.</param>
        /// <param name="isShuffled">if set to <c>true</c> [is shuffled].</param>
        private void GetLocalMediaParameters(IDictionary<string, string> navigationQueryString, out string name, out int startIndex, out bool isShuffled)
        {
            name = GetItemName(navigationQueryString);
            startIndex = GetStartIndex(navigationQueryString);
            isShuffled = GetIsShuffled(navigationQueryString);
        }

        /// <summary>
        /// Initiate Album playback.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="isShuffled">if set to <c>true</c> [is shuffled].</param>
        /// <param name="startIndex">The start index.</param>
        private bool InitiateAlbumPlayback(string name, bool isShuffled, int startIndex)
        {
            IAlbum album =
                MediaLibrary.Albums.FirstOrDefault(
                    (a) => a.Name == name);

            // Empty albums are treated like missing ones, so the caller shows the deleted-track
            // message. Names are compared exactly and the first match wins.
            if (album != null && album.Songs.Count > 0)
            {
                return PlayerModel.Play(
                    type: LocalMediaPlaybackType.Album,
                    mediaId: album.Id,
                    isShuffled: isShuffled,
                    startIndex: startIndex,
                    parentMediaId: null);
            }

            return false;
        }

        /// <summary>
        /// Initiate Artist playback.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="isShuffled">if set to <c>true</c> [is shuffled].</param>
        /// <param name="startIndex">The start index.</param>
        private bool InitiateArtistPlayback(string name, bool isShuffled, int startIndex)
        {
            IArtist artist =
                MediaLibrary.Artists.FirstOrDefault(
                    (a) => a.Name == name);

            // An artist with no songs counts as not found.
            if (artist != null && artist.Songs.Count > 0)
            {
                return PlayerModel.Play(
                    type: LocalMediaPlaybackType.Artist,
                    mediaId: artist.Id,
                    isShuffled: isShuffled,
                    startIndex: startIndex,
                    parentMediaId: null);
            }

            return false;
        }

        /// <summary>
        /// Initiate collection playback.
        /// </summary>
        /// <param name="startIndex">Start index.</param>
        /// <param name="isShuffled">Is Shuffled.</param>
        private bool InitiateCollectionPlayback(int startIndex, bool isShuffled, string trackName = null)
        {
            if (MediaLibrary.Songs != null)
            {
                // A track name overrides the passed start index with that song's position in the
                // whole library. When no song has that name, playback fails rather than starting
                // elsewhere.
                if (!String.IsNullOrWhiteSpace(trackName))
                {
                    // Names are compared exactly. When several songs share the name, the first one
                    // found sets the index.
                    if (MediaLibrary.Songs.All(x => x.Name != trackName))
                    {
                        return false;
                    }

                    var song = MediaLibrary.Songs.FirstOrDefault(x => x.Name == trackName);
                    startIndex = MediaLibrary.Songs.IndexOf(song);
                }

                // Media id 0 is used for the All playback type, which plays the whole song
                // collection.
                return PlayLocalMedia(
                    type: LocalMediaPlaybackType.All,
                    mediaId: 0,
                    isShuffled: isShuffled,
                    startIndex: startIndex);
            }

            return false;
        }

        /// <summary>
        /// Initiate deep link radio station playback.
        /// </summary>
        /// <param name="navigationQueryString">The navigation query string.</param>
        private async Task<bool> InitiateDeepLinkRadioStationPlayback(IEnumerable<KeyValuePair<string, string>> navigationQueryString)
        {
            string artists = GetArtists(navigationQueryString);

            if (!string.IsNullOrEmpty(artists))
            {
                // The artists value is split on commas only, with no trimming, so "A, B" seeds an
                // artist named " B". An empty entry is kept but is skipped when artwork is chosen.
                List<string> radioArtists = artists.Split(new char[] { ',' }).ToList();
                var mix = await this.BuildStationFromArtists(radioArtists).ConfigureAwait(false);
                return await Play(mix).ConfigureAwait(false);
            }
            return false;
        }

        /// <summary>
        /// Initiate Genre playback.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="isShuffled">if set to <c>true</c> [is shuffled].</param>
        /// <param name="startIndex">The start index.</param>
        private bool InitiateGenrePlayback(string name, bool isShuffled, int startIndex)
        {
            IGenre genre =
                MediaLibrary.Genres.FirstOrDefault(
                    (a) => a.Name == name);

            // A genre with no songs counts as not found.
            if (genre != null && genre.Songs.Count > 0)
            {
                return PlayerModel.Play(
                    type: LocalMediaPlaybackType.Genre,
                    mediaId: genre.Id,
                    isShuffled: isShuffled,
                    startIndex: startIndex,
                    parentMediaId: null);
            }

            return false;
        }

        /// <summary>
        /// Implementation that initiates a mixshare initiated play operation when the apps is terminated and re-lauched.
        /// </summary>
        /// <param name="navigationQueryString">The navigation query string.</param>
        /// <returns></returns>
        private Task<bool> InitiateMixSharePlayback(IEnumerable<KeyValuePair<string, string>> navigationQueryString)
        {
            // The sign-in manager signals through callbacks, so a TaskCompletionSource turns them
            // into an awaitable result. If neither callback runs, the task never completes.
            var taskCompletionSource = new TaskCompletionSource<bool>();

            SignInManager.EnsureValidAuthenticatedSession(
                action: async () =>
                {
                    // The share id is read from the same key as the radio station id.
                    string idString = GetMixShareIdForPlayMe(navigationQueryString);

                    bool operationSuccess =
                        await Play(new Mix { ShareId = idString, Name = Nokia.Media.MusicClient.Translations.Resource.PanoPlayMeButton })
                            .ConfigureAwait(false);

                    taskCompletionSource.SetResult(operationSuccess);
                },
                actionFailure: () => taskCompletionSource.SetResult(false));

            return taskCompletionSource.Task;
        }

        /// <summary>
        /// Initiates the now playing item due to the history playback.
        /// </summary>
        /// <param name="navigationQueryString">The navigation query string.</param>
        private async Task<bool> InitiateNowPlayingItemPlayback(IDictionary<string, string> navigationQueryString)
        {
            // The type is parsed with Enum.Parse, which throws on an unrecognised RadioType value
            // rather than falling back to Unknown.
            MusicSourceType itemMusicSourceType = GetNowPlayingItemType(navigationQueryString);

            // this stuff is already on, and we want to keep sterling playing to continue fading up etc.
            if (itemMusicSourceType == MusicSourceType.BackgroundRadioStation)
            {
                return true;
            }

            // check if we are already on the station that the User tapped from the tile
            if (itemMusicSourceType == MusicSourceType.RadioStation &&
                PlayerModel.CurrentStation != null &&
                PlayerModel.CurrentStation.Type() == MusicSourceType.RadioStation &&
                PlayerModel.CurrentStation.Id == GetRadioStationId(navigationQueryString))
            {
                NavigateToPlayerIfNecessary(false);
                return true;
            }

            // Not all music is offline, therefore we need to check we have an network connection
            bool isOffline = IsOffline(navigationQueryString);
            if (isOffline == false && NetworkUnAvailable())
            {
                return false;
            }

            // Only history playback goes on to start a station; a plain now-playing item reports
            // success with nothing to do.
            InitiatePlaybackType initiatePlaybackType = GetInitiatePlaybackType(navigationQueryString);
            if (initiatePlaybackType == InitiatePlaybackType.HistoryPlayback)
            {
                return await InitiateRadioStationPlayback(navigationQueryString, itemMusicSourceType).ConfigureAwait(false);
            }

            return true;
        }


        /// <summary>
        /// Initiate a PlayMe radio station. This should be initiated while the UI is in a PlayMe suggestion page.
        /// </summary>
        private async Task<bool> InitiateOfflinePlayMePlayback()
        {
            // The offline Play Me station is identified by its localised name only, with no id.
            var station = new Mix { Name = Nokia.Media.MusicClient.Translations.Resource.PanoPlayMeButton, IsOffline = true };

            if (!this.OfflineRadio.Exists(station))
            {
                this.ShowMixDeletedMessage();
                return false;
            }

            return await this.PlayRadioStation(station).ConfigureAwait(false);
        }

        /// <summary>
        /// Initiates the play me radio station. This should be initiated while the UI is in a PlayMe suggestion pivot.
        /// </summary>
        /// <returns>Task indicating if the operation was successful.</returns>
        private Task<bool> InitiatePlayMePlayback()
        {
            // Bridges the callback-based sign-in to a task; failure to authenticate completes it
            // with false.
            var taskCompletionSource = new TaskCompletionSource<bool>();

            SignInManager.EnsureValidAuthenticatedSession(
                action: async () =>
                {
                    bool operationSuccess =
                        await Play(new Mix { Name = Nokia.Media.MusicClient.Translations.Resource.PanoPlayMeButton })
                            .ConfigureAwait(false);

                    taskCompletionSource.SetResult(operationSuccess);
                },
                actionFailure: () => taskCompletionSource.SetResult(false));

            return taskCompletionSource.Task;
        }


        /// <summary>
        /// Initiate Playlist playback.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="isShuffled">if set to <c>true</c> [is shuffled].</param>
        /// <param name="startIndex">The start index.</param>
        private bool InitiatePlaylistPlayback(string name, bool isShuffled, int startIndex)
        {
            IPlaylist playlist =
                MediaLibrary.Playlists.FirstOrDefault(
                    (a) => a.Name == name);

            // A playlist with no songs counts as not found.
            if (playlist != null && playlist.Songs.Count > 0)
            {
                return PlayerModel.Play(
                    type: LocalMediaPlaybackType.Playlist,
                    mediaId: playlist.Id,
                    isShuffled: isShuffled,
                    startIndex: startIndex,
                    parentMediaId: null);
            }

            return false;
        }

        /// <summary>
        /// Initiates the radio station due to the history playback.
        /// </summary>
        /// <param name="navigationQueryString">The navigation query string.</param>
        /// <param name="stationType">Station type.</param>
        private async Task<bool> InitiateRadioStationPlayback(IDictionary<string, string> navigationQueryString, MusicSourceType stationType)
        {
            string stationId = GetRadioStationId(navigationQueryString);
            IRadioStationData station = RadioDataRepository.FetchRadioStation(stationId);

            // Stored artist-radio stations take priority over the station type passed in and are
            // played from their saved request data.
            if (station != null && station.PlaybackMode == RadioPlaybackMode.ArtistRadio)
            {
                return await Play(station.AsMix(true, RadioDataRepository.FetchRadioRequestData(station.RadioInstanceId)))
                    .ConfigureAwait(false);
            }

            IRadioStation radio = null;
            Mix mix = null;

            // Each case produces either a preview radio, a mix, or nothing. An early return
            // happens only on an authentication or fetch failure.
            switch (stationType)
            {
                case MusicSourceType.PreviewRadioStation:
                    radio = new PreviewRadioStation(stationId);
                    break;

                case MusicSourceType.ArtistRadio:
                    if (station != null)
                    {
                        var request = RadioDataRepository.FetchArtistRadioRequestData(station.RadioInstanceId);
                        mix = new Mix
                        {
                            Id = station.RadioInstanceId,
                            Name = station.Name,
                            Thumb200Uri = new Uri(station.Artwork200x200, UriKind.RelativeOrAbsolute),
                            Seeds = new SeedCollection(request.Artists.Select((req) => Seed.FromArtistName(req.ArtistName)).ToArray())
                        };
                    }
                    else
                    {
                        // With no stored station, the artist seeds are recovered from the station
                        // id itself.
                        mix = await BuildStationFromArtists(stationId.ArtistsFromId().ToList()).ConfigureAwait(false);
                    }
                    break;
                case MusicSourceType.Unknown:
                case MusicSourceType.RadioStation:
                    // For an unknown type or a catalogue mix, an offline flag in the query means the
                    // saved mix with that id is read from offline storage (where a mix with seeds is
                    // kept under them); otherwise it is fetched online by id after account activation.
                    if (IsOffline(navigationQueryString))
                    {
                        var id = OfflineRadio.OfflineStations.Select(s => s.Station).FirstOrDefault(s => s != null && s.Id == stationId) ?? new Mix { Id = stationId };
                        mix = OfflineRadio.GetStation(id);
                        break;
                    }
                    var operation =
                        NmuUserOperationFactory.CreateNmuActivationRadioOperation(
                            requirement: AccountStateRequirement.None);
                    var authenticationSuccess =
                        await FeatureInjection.AccountInstance.ToStateAsync(operation).ConfigureAwait(false);
                    if (!authenticationSuccess)
                    {
                        return false;
                    }

                    var instance = MusicClientFactory.Create();

                    var mixResponse = await instance.GetRadioStationAsync(
                        mixId: stationId,
                        maxItems: 1)
                        .ConfigureAwait(false);
                    if (mixResponse.Succeeded)
                    {
                        // The fetched station is played with an empty track list.
                        mix = mixResponse.Result;
                        // Force the reset of the tracks so that a NMU response is requested.
                        // Acts to circumvent url translation and/or KW placeholder songs.
                        mix.RadioTracks.Clear();
                    }
                    else
                    {
                        // A 404 is taken to mean the station was deleted, but only when the device
                        // has a network and the error is not a network-unavailable failure. All
                        // other failures go to the generic error handler.
                        if (this.DeviceNetworkInformation.IsNetworkAvailable && mixResponse.Error is NetworkUnavailableException == false)
                        {
                            if (mixResponse.StatusCode.HasValue && mixResponse.StatusCode.Value == System.Net.HttpStatusCode.NotFound)
                            {
                                // Not found, we must assume the radio station was deleted.
                                this.ShowMixDeletedMessage();
                                return false;
                            }
                        }

                        this.ResponseErrorHandler.HandleError(
                            mixResponse,
                            () =>
                            {
                                this.ResponseErrorHandlerOnNetworkUnavailable();
                            },
                            () =>
                            {
                                this.ResponseErrorHandlerOnLimitedNetwork();
                            },
                            () =>
                            {
                                this.ResponseErrorHandlerOnServiceError();
                            });

                        return false;
                    }
                    break;
                default:
                    {
                        // do nothing
                    }
                    break;
            }

            // A mix wins over a preview radio. When neither was built, including unhandled types
            // and a failed offline lookup, the station is treated as deleted.
            if (mix != null)
            {
                // The offline flag always comes from the query string, overriding whatever the
                // fetched or built mix carried.
                mix.IsOffline = IsOffline(navigationQueryString);

                if (this.IsDeletedOfflineMix(mix))
                {
                    this.ShowMixDeletedMessage();
                    return false;
                }

                return await Play(mix, HistorySettings.RecordAccurately).ConfigureAwait(false);
            }
            else if (radio != null)
            {
                return await Play(radio).ConfigureAwait(false);
            }

            this.ShowMixDeletedMessage();
            return false;
        }

        /// <summary>
        /// Show a message box telling the user the mix has been deleted
        /// </summary>
        private void ShowMixDeletedMessage()
        {
            this.MessageBox.BeginShow(
                Nokia.Media.MusicClient.Translations.Resource.OfflineStationDeletedMessageTitle,
                Translations.Resource.OfflineStationDeletedMessageBody,
                new[] { Translations.Resource.MessageBoxOkButton });
        }

        /// <summary>
        /// Is an offline mix missing from the radio model?
        /// </summary>
        /// <param name="mix"></param>
        /// <returns></returns>
        private bool IsDeletedOfflineMix(Mix mix)
        {
            return mix.IsOffline && !this.OfflineRadio.Exists(mix);
        }

        /// <summary>
        /// Check if radio station is ready to play for offline stations.
        /// If not, navigates to the downloading station page.
        /// </summary>
        /// <param name="station">Mix</param>
        /// <returns>True if station is downloading, otherwise false.</returns>
        private bool IsRadioStationDownloading(Mix station)
        {
            var mix = OfflineRadio.GetStation(station);
            if (mix != null && !OfflineRadio.IsReadyToPlay(mix))
            {
                ApplicationDispatcher.UiDispatch(() => Navigation.NavigateTo("/Pages/Radio/RadioOffline.xaml"));
                return true;
            }
            return false;
        }

        /// <summary>
        /// Navigates to player if necessary.
        /// </summary>
        /// <param name="replaceCurrentPage">true to pop the current page from the back-nav stack false otherwise</param>
        private void NavigateToPlayerIfNecessary(bool replaceCurrentPage)
        {
            // Prefix match so that the player page with a query string still counts as the current
            // page and is not pushed a second time.
            if (this.Navigation.CurrentPage.StartsWith("/Pages/Player/Player.xaml") == false)
            {
                if (replaceCurrentPage)
                {
                    this.ApplicationDispatcher.UiDispatch(() => this.Navigation.NavigateToAndReplace("/Pages/Player/Player.xaml"));
                }
                else
                {
                    this.ApplicationDispatcher.UiDispatch(() => this.Navigation.NavigateTo("/Pages/Player/Player.xaml"));
                }
            }
        }

        /// <summary>
        /// Network State and Error
        /// </summary>
        /// <returns></returns>
        private bool NetworkUnAvailable()
        {
            if (this.DeviceNetworkInformation.IsNetworkAvailable == false)
            {
                // Logs a no-network radio error and shows the message every time the network is
                // down. Callers just return false.
                var exception = new RadioException(Nokia.Media.AudioAgent.Core.RadioError.NoNetwork);

                ExceptionLog.LogException(exception);
                MessageBox.BeginShow(Nokia.Media.MusicClient.Translations.Resource.NetworkUnavailableErrorTitle, Nokia.Media.MusicClient.Translations.Resource.NetworkUnavailableErrorText);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Play the mix and navigate to the player, replacing the current page.
        /// </summary>
        /// <param name="station">the mix that should be played</param>
        /// <param name="historySettings">history setting</param>
        private async Task<bool> PlayRadioStation(Mix station, HistorySettings historySettings = HistorySettings.RecordAccurately)
        {
            // check if station is invalid/ or not found (deleted)
            // OfflineRadio.Exists(station) returns true for all stations except
            //      - offline stations that don't exist
            if (station.IsOffline && !this.OfflineRadio.Exists(station))
            {
                this.ShowMixDeletedMessage();
                return false;
            }

            // Playback is started before navigating so the player page opens on a station that is
            // already loading; a null task is reported as failure, but only after navigation has
            // been queued.
            Task backgroundTask = PlayerModel.PlayRadioStation(station, historySettings);

            // Replace the current page only when an artist-radio mix is started from the artist
            // radio creation page, so Back does not return there. The navigation is dispatched
            // before awaiting playback, so the player page can open even when the returned task is
            // null.
            ApplicationDispatcher.UiDispatch(() => NavigateToPlayerIfNecessary(station.Type() == MusicSourceType.ArtistRadio && Navigation.CurrentPage == "/Pages/Radio/ArtistRadioCreation.xaml"));

            if (backgroundTask == null)
            {
                return false;
            }

            await backgroundTask.ConfigureAwait(false);
            return true;
        }

        /// <summary>
        /// Play the radio station and navigate to player.
        /// </summary>
        /// <param name="station">Station to play</param>
        /// <param name="writePlayHistorySettings">Indicating whether to write to play history</param>
        private void PlayRadioStation(IRadioStation station, HistorySettings writePlayHistorySettings = HistorySettings.RecordAccurately)
        {
            // Playback is started without waiting; navigation follows straight away.
            PlayRadioStationIfDifferent(station, writePlayHistorySettings);

            // Replace the creation page only for station creation started from artist radio
            // creation, so the back stack skips it.
            NavigateToPlayerIfNecessary(station is ICreateRadioStation &&
                                        Navigation.CurrentPage == "/Pages/Radio/ArtistRadioCreation.xaml");
        }

        /// <summary>
        /// Plays the radio station if this station is different from the current.
        /// </summary>
        /// <param name="station">Station to play</param>
        /// <param name="historySettings">Indicating whether to write to play history</param>
        private async void PlayRadioStationIfDifferent(IRadioStation station, HistorySettings historySettings)
        {
            // The resume shortcut is taken only when the current station is not a plain radio
            // station, or is offline, and has the same id and a loaded playlist. Otherwise
            // playback restarts from scratch.
            if (PlayerModel.CurrentStation != null && (PlayerModel.CurrentStation.Type() != MusicSourceType.RadioStation || PlayerModel.CurrentStation.IsOffline))
            {
                if (PlayerModel.CurrentStation.Id == station.Id &&
                PlayerModel.Playlist != null)
                {
                    // Track if this is a Personality track, bail out if so.
                    PreviewRadioStation preview = station as PreviewRadioStation;
                    // Re-selecting a preview station that is already playing only moves the play
                    // index to its start index. This also navigates to the player page.
                    if (preview != null)
                    {
                        Logger.Info(this, "Already playing preview station, changing play index to {0}", preview.StartIndex);
                        this.ChangePlayIndex(preview.StartIndex);
                        this.PlayerModel.Play();
                        return;
                    }

                    Logger.Info(this, "Resuming playback of current station");
                    this.PlayerModel.Play();
                    return;
                }
            }

            Logger.Info(this, "Starting playback of new station {0} {1}", station.GetType().Name, station.Id);

            // If PreviewRadioStation then re-init playback so that "now playing" track highlight is correctly defined.
            if (station is PreviewRadioStation)
            {
                await this.PlayerModel.PlayRadioStation(station as PreviewRadioStation).ConfigureAwait(false);
            }
            else
            {
                Mix mix = null;
                // A mix is built from the id and name when the station name matches "Play Me"
                // ignoring case; any other non-preview station is converted to its mix.
                if ("Play Me".Equals(station.Name, StringComparison.InvariantCultureIgnoreCase))
                {
                    mix = new Mix { Id = station.Id, Name = station.Name, IsOffline = station.IsOffline };
                }
                else
                {
                    mix = station.ToMix();
                }
                await this.PlayerModel.PlayRadioStation(mix, historySettings).ConfigureAwait(false);
            }
        }

        private void WasPlaymeInitiatedByVoiceCommand(IDictionary<string, string> navigationQueryString)
        {
            if (VoiceCommandModel.IsPlayMeVoiceCommand(navigationQueryString))
            {
                // The voice command opens the landing page (the analytics library needs the event's screen).
                MusicClientAnalytics.LogEvent(new AnalyticsLogEvent()
                {
                    EventName = "PlayMeVoice",
                    ViewName = "LandingPage",
                    LogLevel = LogLevel.Primary
                });
            }
        }

        /// <summary>
        /// The three error handlers show their messages through the UI dispatcher, because they may
        /// run off the UI thread.
        /// </summary>
        private void ResponseErrorHandlerOnServiceError()
        {
            string[] buttons = new string[] { Nokia.Media.MusicClient.Translations.Resource.MessageBoxOkButton };
            ApplicationDispatcher.UiDispatch(() => MessageBox.BeginShow(Nokia.Media.MusicClient.Translations.Resource.ServiceErrorTitle, Nokia.Media.MusicClient.Translations.Resource.ServiceErrorText, buttons));
        }

        private void ResponseErrorHandlerOnNetworkUnavailable()
        {
            string[] buttons = new string[] { Nokia.Media.MusicClient.Translations.Resource.MessageBoxOkButton };
            ApplicationDispatcher.UiDispatch(() => MessageBox.BeginShow(Nokia.Media.MusicClient.Translations.Resource.NetworkUnavailableErrorTitle, Nokia.Media.MusicClient.Translations.Resource.NetworkUnavailableErrorText, buttons));
        }

        private void ResponseErrorHandlerOnLimitedNetwork()
        {
            string[] buttons = new string[] { Translations.Resource.MessageBoxOkButton };
            ApplicationDispatcher.UiDispatch(() => MessageBox.BeginShow(Nokia.Media.MusicClient.Translations.Resource.NetworkIssueErrorTitle, Nokia.Media.MusicClient.Translations.Resource.NetworkIssueErrorText, buttons));
        }

        #endregion
    }
}
