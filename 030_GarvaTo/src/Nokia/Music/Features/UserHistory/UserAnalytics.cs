using Nokia.Music.Features.Account;
using Nokia.Music.Features.Analytics;
using Nokia.Music.Features.ClientSpecific;
using Nokia.Music.Features.Environment;
using Nokia.Music.Features.MotionMonitor;
using Nokia.Music.Features.Player;
using Nokia.Music.Features.Utilities;
using Nokia.Music.Features.Utilities.Logging;
using Nokia.Music.Features.Utilities.Timers;
using ServerTime = Nokia.Music.Features.Utilities.Timers.ServerTime; // not System.ServerTime
using Nokia.Music.Private.Types.PrivatePartials;
using Nokia.Music.Types;
using System;
using System.Threading.Tasks;

namespace Nokia.Music.Features.UserHistory
{
    /// <summary>
    /// Tracks the history of player operations.
    /// </summary>
    public class UserAnalytics : IUserAnalytics
    {
        private readonly IDispatcher _dispatcher;
        private readonly UserEventClientType _clientType;
        private readonly IDeviceDetails _deviceDetails;
        private readonly string _clientVersion;
        private readonly IAnalyticsSettings _analyticsSettings;
        private readonly IAnalyticsEngine _analyticsEngine;
        private readonly IAccount _account;
        private readonly IMotionMonitor _motionMonitor;
        private readonly IDeviceLocation _deviceLocation;
        private readonly IClientSettings _clientSettings;
        private IPlayerAnalytics _playerAnalytics;
        private IFtuModel _ftuModel;

        /// <summary>
        /// Initializes a new instance of the <see cref="UserAnalytics"/> class.
        /// </summary>
        /// <param name="dispatcher">The dispatcher.</param>
        /// <param name="deviceDetails">The device details.</param>
        /// <param name="analyticsSettings">The analytics settings.</param>
        /// <param name="clientType">The client type</param>
        /// <param name="account">The account to use to determine Oova information</param>
        /// <param name="analyticsEngine">The Music analytics engine to use.</param>
        /// <param name="motionMonitor">The motion monitor to use to determine activity information</param>
        /// <param name="clientVersion">The client version.</param>
        public UserAnalytics(IDispatcher dispatcher, IDeviceDetails deviceDetails, IAnalyticsSettings analyticsSettings, UserEventClientType clientType, IAccount account,
            IAnalyticsEngine analyticsEngine, IMotionMonitor motionMonitor, string clientVersion, IFtuModel ftuModel, IDeviceLocation devicelocation, IClientSettings clientSettings)
        {
            _dispatcher = dispatcher;
            _clientType = clientType;
            _deviceDetails = deviceDetails;
            _clientVersion = clientVersion;
            _analyticsSettings = analyticsSettings;
            _account = account;
            _analyticsEngine = analyticsEngine;
            _motionMonitor = motionMonitor;
            _ftuModel = ftuModel;
            _deviceLocation = devicelocation;
            _clientSettings = clientSettings;
        }

        public async Task FlushAsync()
        {
            await _analyticsEngine.FlushAsync();
        }

        /// <summary>
        /// Builds the user event command and submits the request.
        /// </summary>
        private void OnPlayerActionChanged(IPlayerDetailsBase playerDetails, TimeSpan time, PlayerAction playerAction)
        {
            // The clone is what goes to the background work, so later changes to the player's
            // details don't leak into an event that is still being built. A null input returns
            // before the clone is used.
            var playerDetailsClone = playerDetails != null ? playerDetails.Clone() : null;
            if (playerDetails == null)
            {
                if (System.Diagnostics.Debugger.IsAttached)
                {
                    Logger.Info(this, "Player details is unexpectantly null.  PlayerAction is " + playerAction);
                }
                return;
            }
            // Advert playback never produces an event.
            if (playerDetailsClone.Advert != null)
            {
                Logger.Info(this, "Not recording player action on advert");
                return;
            }

            _dispatcher.ToBackground(
              () => CreateEventWithPlaybackPropertiesAsync(playerDetailsClone, time, (UserEventAction)playerAction)
            );
        }

        /// <summary>Builds an event with playback specific properties.</summary>
        /// <returns>The async task.</returns>
        private async Task CreateEventWithPlaybackPropertiesAsync(IPlayerDetailsBase playerDetails, TimeSpan time, UserEventAction action)
        {
            var userEvent = BuildUserEventCore(action);
            await DecorateUserEventWithPlaybackProperties(action, userEvent, playerDetails, time);
            // Playback events are marked discardable, so the engine may drop them. This is set
            // after decoration, so nothing above can override it.
            userEvent.Priority = EventPriority.Discardable;
            await SendEventAsync(userEvent);
        }

        /// <summary>Constructs a new event and decorates all common properties. </summary>
        private UserEvent BuildUserEventCore(UserEventAction action)
        {
            return new UserEvent()
            {
                Action = action,
                Connection = _deviceDetails.NetworkConnectionType,
                DeviceId = _deviceDetails.DeviceIdentifier,
                Manufacturer = _deviceDetails.ManufacturerName,
                ClientType = _clientType,
                DateTime = ServerTime.UtcNow,
                Visibility = _analyticsSettings.MusicAnalyticsEnabled ? UserEventVisibility.Public : UserEventVisibility.Opt_Out_Obfuscate,
                Imei = _deviceDetails.Imei,
                DeviceModel = _deviceDetails.ModelName,
                ClientVersion = _clientVersion,
                Territory = _clientSettings.CountryCode,
                Variants = _ftuModel.VariantList
            };
        }

        /// <summary>
        /// Sends the user history event to the mix history repository.
        /// </summary>
        /// <param name="userEvent">The user event to send.</param>
        private void SendEvent(UserEvent userEvent)
        {
            _dispatcher.ToBackground(SendEventAsync(userEvent));
        }

        /// <summary>
        /// Sends the user history event to the mix history repository.
        /// </summary>
        /// <param name="userEvent">The user event to send.</param>
        private async Task SendEventAsync(UserEvent userEvent)
        {
            Logger.Debug(this, "Trying to send user history event. Checking whether send is required");

            if (!this.ValidateShouldSendEvent(userEvent))
            {
                return;
            }

            // An event is handed to the engine only when the account reports that sign-in is
            // optional. Otherwise it is dropped silently.
            bool signInOptional = await _account.EnsureAnonStateAsync();
            if (signInOptional)
            {
                _analyticsEngine.Process(userEvent);
            }
        }

        /// <summary>
        /// Validates if guest has opted in for Analytics.
        /// </summary>
        /// <param name="userEvent">The user event to send.</param>
        /// <returns></returns>
        private bool ValidateShouldSendEvent(UserEvent userEvent)
        {
            // Every action must be listed here. An unlisted value throws, and that would fault the
            // background task sending the event.
            switch (userEvent.Action)
            {
                case UserEventAction.Play:
                case UserEventAction.Nav:
                case UserEventAction.Shuffle:
                case UserEventAction.SmartSkip:
                    // Playback-type events that carry a mix are always sent. Because BuildMix
                    // never returns null, playback events built in this class always pass,
                    // whatever the privacy setting.
                    if (userEvent.Mix != null)
                    {
                        return true;
                    }
                    else
                    {
                        return _analyticsSettings.MusicAnalyticsEnabled;
                    }

                // These actions are sent regardless of the privacy choice.
                case UserEventAction.Download:
                case UserEventAction.Exit:
                case UserEventAction.Preview:
                case UserEventAction.Save:
                case UserEventAction.Delete:
                case UserEventAction.TransferComplete:
                    return true;

                // These actions are sent only when the listener has enabled music analytics.
                case UserEventAction.Random:
                case UserEventAction.Share:
                case UserEventAction.SessionStart:
                case UserEventAction.Thumb:
                    return this._analyticsSettings.MusicAnalyticsEnabled;

                default:
                    throw new ArgumentOutOfRangeException("userEvent", "Handle your enum value explicitly.");
            }
        }

        /// <summary>
        /// Decorates the user event with playback properties.
        /// </summary>
        /// <param name="action">The user event action.</param>
        /// <param name="userEvent">The user event.</param>
        /// <param name="playerDetails">The player details.</param>
        /// <param name="time">The time.</param>
        private async Task DecorateUserEventWithPlaybackProperties(UserEventAction action, UserEvent userEvent, IPlayerDetailsBase playerDetails, TimeSpan time)
        {
            // A session id is copied only when there is one, so an empty id never overwrites the
            // event's default.
            if (_playerAnalytics != null && !string.IsNullOrEmpty(_playerAnalytics.SessionId))
            {
                userEvent.PlaySessionId = _playerAnalytics.SessionId;
            }
            userEvent.Mix = this.BuildMix(playerDetails);
            userEvent.Product = CreateProductFromplayerDetails(playerDetails);
            // For Play, the offset is the larger of the track duration and the position, so a play
            // event records at least the full track length. Example: a 200 s track at 30 s gives
            // 200; any other action at 30 s gives 30. The cast truncates fractional seconds.
            userEvent.Offset = (int)(action == UserEventAction.Play ? Math.Max(playerDetails.Duration.TotalSeconds, time.TotalSeconds) : time.TotalSeconds);
            // Negative positions are clamped to zero and logged. The null check only matters if
            // Offset is nullable; a null offset is left as it is.
            if (userEvent.Offset < 0 && userEvent.Offset != null)
            {
                Logger.Error(this, "Event offset was negative - TrackDuration={0} PlayPosition={1}", playerDetails.Duration.TotalSeconds, time.TotalSeconds);
                userEvent.Offset = 0;
            }

            userEvent.Target = UserEventTarget.Track;

            // Activity is filled in only when a monitor exists, reports support, and returns a
            // reading. Otherwise it stays unset.
            if (this._motionMonitor != null &&
                await _motionMonitor.IsSupportedAsync())
            {
                var motionReading = await _motionMonitor.GetCurrentReadingAsync();
                if (motionReading != null)
                {
                    userEvent.Activity = motionReading.UserEventActivity;
                }
            }

            userEvent.Location = _deviceLocation.Current;
        }

        /// <summary>
        /// Create an event product from details
        /// </summary>
        /// <param name="playerDetails">Player details to convert</param>
        /// <returns>The created product</returns>
        private Product CreateProductFromplayerDetails(IPlayerDetailsBase playerDetails)
        {
            var product = new Product();
            if (playerDetails != null)
            {
                // A song id takes precedence and yields a radio product. Without one, the product
                // is built from the track metadata.
                if (!string.IsNullOrEmpty(playerDetails.SongId))
                {
                    product = Product.FromRadioMetadata(playerDetails.SongId);
                }
                else
                {
                    product = Product.FromTrackMetadata(
                        playerDetails.ArtistName,
                        playerDetails.SongName,
                        playerDetails.Duration,
                        playerDetails.GenreName,
                        playerDetails.AlbumName);
                    product.TakenFrom = null;
                }
            }
            return product;
        }

        /// <summary>
        /// Creates an event mix object from current player data and mixing algorithm
        /// </summary>
        /// <param name="playerDetails">Player details to create mix from</param>
        /// <returns>The built mix</returns>
        private Mix BuildMix(IPlayerDetailsBase playerDetails)
        {
            Mix mix = new Mix();
            // Before registration there is no player analytics, so an empty mix is returned
            // without reading playerDetails.
            if (_playerAnalytics == null)
            {
                return mix;
            }
            mix.IsOffline = !playerDetails.IsStreaming;
            mix.Seeds = _playerAnalytics.Seeds;
            return mix;
        }

        /// <summary>
        /// Registers the event generator.
        /// </summary>
        /// <param name="playerAnalytics">The player analytics.</param>
        public void RegisterEventGenerator(IPlayerAnalytics playerAnalytics)
        {
            // Registration is allowed once only. A second call throws rather than attaching the
            // handler twice, which would duplicate every event.
            if (playerAnalytics == null)
            {
                throw new ArgumentNullException("playerAnalytics");
            }
            if (_playerAnalytics != null)
            {
                throw new InvalidOperationException("Player analytics should be assigned once");
            }
            _playerAnalytics = playerAnalytics;
            _playerAnalytics.PlayerActionChanged += this.OnPlayerActionChanged;
        }

        /// <summary>
        /// Decorates the user event with navigating properties.
        /// </summary>
        /// <param name="userEvent">The user event.</param>
        /// <param name="navigationFields">The navigating fields.</param>
        private void DecorateUserEventWithNavigatingProperties(UserEvent userEvent, NavigationFields navigationFields)
        {
            userEvent.SourceUri = navigationFields.SourceUri;
            userEvent.NavigateUri = navigationFields.NavigateUri;
            userEvent.SourceTag = navigationFields.SourceTag;
        }
    }
}
