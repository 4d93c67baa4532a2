/*
 * Turns player action changes into user history events and hands them to the analytics engine.
 * RegisterEventGenerator stores one player analytics source and subscribes to its
 * PlayerActionChanged event. Each change clones the player details, drops adverts, and queues
 * background work. That work builds a core event from device, client and settings data, then adds
 * playback data such as session, mix, product, offset, motion activity, location and quality. The
 * event is sent only if its action passes a per-action filter and the account anon check returns
 * true. The registered source is the only state shared across events.
 */
using GarvaTo.Features.Analytics;
using GarvaTo.Features.Account;
using GarvaTo.Features.ClientSpecific;
using GarvaTo.Features.Environment;
using GarvaTo.Features.MotionMonitor;
using GarvaTo.Features.Player;
using GarvaTo.Features.Utilities;
using GarvaTo.Features.Utilities.Logging;
using GarvaTo.Features.Utilities.Timers;
using Nokia.Music.Private.Types.PrivatePartials;
using Nokia.Music.Types;
using System;
using System.Diagnostics;
using System.Threading.Tasks;
using ServerTime = GarvaTo.Features.Utilities.Timers.ServerTime;

namespace GarvaTo.Features.UserHistory
{
    /// <summary>
    /// Player events.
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
        /// <summary>
        /// Stays null until RegisterEventGenerator runs; until then BuildMix returns a bare Mix and
        /// no PlaySessionId is set.
        /// </summary>
        private IPlayerAnalytics _playerAnalytics;
        private IFtuModel _ftuModel;

        /// <summary>
        /// Client type and version are read from clientDetails once, here, and reused for every
        /// event built afterwards.
        /// </summary>
        public UserAnalytics(IDispatcher dispatcher, IDeviceDetails deviceDetails, IAnalyticsSettings analyticsSettings, IClientDetails clientDetails, IAccount account, IAnalyticsEngine analyticsEngine, IMotionMonitor motionMonitor, IFtuModel ftuModel, IDeviceLocation devicelocation, IClientSettings clientSettings)
        {
            _dispatcher = dispatcher;
            _deviceDetails = deviceDetails;
            _analyticsSettings = analyticsSettings;
            _account = account;
            _analyticsEngine = analyticsEngine;
            _motionMonitor = motionMonitor;
            _ftuModel = ftuModel;
            _deviceLocation = devicelocation;
            _clientSettings = clientSettings;
            _clientType = clientDetails.ClientType;
            _clientVersion = clientDetails.Version;
        }

        /// <summary>
        /// Holds no buffer of its own; anything queued is pushed by the engine's own flush.
        /// </summary>
        public async Task FlushAsync()
        {
            await _analyticsEngine.FlushAsync();
        }

        /// <summary>
        /// Handles PlayerActionChanged from the registered source. Null details are dropped, and
        /// the drop is logged only when a debugger is attached.
        /// </summary>
        private void OnPlayerActionChanged(IPlayerDetailsBase playerDetails, TimeSpan time, PlayerAction playerAction)
        {
            if (playerDetails == null)
            {
                if (Debugger.IsAttached)
                {
                    Logger.Info(this, "Player details is unexpectantly null.  PlayerAction is " + playerAction);
                }
                return;
            }

            // clone the IPlayerDetailsBase as it may be muteated whilst this call is still out (during ad's),
            // BootstrapAdvertMedia advert player.
            var playerDetailsClone = playerDetails.Clone();

            // The advert check runs on the clone, so later changes to the live details by the
            // advert player cannot affect it.
            if (playerDetailsClone.Advert != null)
            {
                Logger.Info(this, "Not recording player action on advert");
                return;
            }

            // Building and sending happen on the background dispatcher, so the event handler
            // returns at once; the player action is mapped to a user history action before
            // queuing.
            this._dispatcher.ToBackground(() => this.CreateEventWithPlaybackPropertiesAsync(playerDetailsClone, time, playerAction.ToUserHistoryAction()));
        }

        private async Task CreateEventWithPlaybackPropertiesAsync(IPlayerDetailsBase playerDetails, TimeSpan time, UserEventAction action)
        {
            // Decoration must follow the core build because it fills Mix, and the send filter
            // tests Mix for play actions. BuildMix never returns null, so play actions built on
            // this path pass that filter whatever the analytics setting.
            var userEvent = this.BuildUserEventCore(action);
            await this.DecorateUserEventWithPlaybackProperties(action, userEvent, playerDetails, time);

            // Play events can cause a flood, so allow them to be lower priority - so that they dont stop the batch from being
            // sent to weave.
            userEvent.Priority = EventPriority.Normal;

            await this.SendEventAsync(userEvent);
        }

        private UserEvent BuildUserEventCore(UserEventAction action)
        {
            // Visibility is Full when music analytics is enabled and Anon otherwise; the timestamp
            // comes from ServerTime rather than the local clock.
            return new UserEvent
            {
                Action = action,
                Connection = _deviceDetails.NetworkConnectionType,
                DeviceId = _deviceDetails.DeviceIdentifier,
                Manufacturer = _deviceDetails.ManufacturerName,
                ClientType = _clientType,
                DateTime = ServerTime.UtcNow,
                Visibility = _analyticsSettings.MusicAnalyticsEnabled ? UserEventVisibility.Full : UserEventVisibility.Anon,
                Imei = _deviceDetails.Imei,
                DeviceModel = _deviceDetails.ModelName,
                ClientVersion = _clientVersion,
                Territory = this._clientSettings.CountryCode,
                Variants = this._ftuModel.VariantList
            };
        }

        private async Task SendEventAsync(UserEvent userEvent)
        {
            Logger.Debug(this, "Trying to send user history event. Checking whether send is required");

            // Events rejected by the filter are dropped without any account work.
            if (this.ValidateShouldSendEvent(userEvent))
            {
                // If the anon account state cannot be ensured (false), the event is silently
                // discarded rather than queued.
                var hasAccount = await this._account.EnsureAnonStateAsync();

                if (hasAccount)
                {
                    this._analyticsEngine.Process(userEvent);
                }
            }
        }

        private bool ValidateShouldSendEvent(UserEvent userEvent)
        {
            // Every action needs an explicit case. An unlisted action throws
            // ArgumentOutOfRangeException, which surfaces from the background task started in
            // OnPlayerActionChanged.
            switch (userEvent.Action)
            {
                case UserEventAction.PlayStarted:
                case UserEventAction.PlaybackProgress:
                case UserEventAction.PlayEnded:
                case UserEventAction.UserSkip:
                    // Play events pass if a mix is attached or analytics are enabled, so a
                    // PlayStarted event with a Mix is sent even when analytics are off.
                    return userEvent.Mix != null || this._analyticsSettings.MusicAnalyticsEnabled;

                case UserEventAction.UserFollow:
                case UserEventAction.UserBan:
                case UserEventAction.UserFavEnable:
                case UserEventAction.UserFavDisable:
                case UserEventAction.MusicSearch:
                case UserEventAction.Stalled:
                    return true;

                // These actions are sent only when music analytics is enabled.
                case UserEventAction.PlaySearch:
                case UserEventAction.ViewSearch:
                case UserEventAction.ViewMixPanel:
                case UserEventAction.Click:
                    return this._analyticsSettings.MusicAnalyticsEnabled;

                default:
                    throw new ArgumentOutOfRangeException("userEvent", "Handle your enum value explicitly.");
            }
        }

        private async Task DecorateUserEventWithPlaybackProperties(UserEventAction action, UserEvent userEvent, IPlayerDetailsBase playerDetails, TimeSpan time)
        {
            // An empty session id is treated as no session, so PlaySessionId is left unset.
            if (this._playerAnalytics != null && !string.IsNullOrEmpty(this._playerAnalytics.SessionId))
            {
                // Only populate PlaySessionId when we are in a session
                userEvent.PlaySessionId = this._playerAnalytics.SessionId;
            }

            userEvent.Mix = this.BuildMix(playerDetails);
            userEvent.Product = this.CreateProductFromplayerDetails(playerDetails);
            // For PlayEnded the offset is the larger of track duration and elapsed time, each
            // truncated to whole seconds. For example, duration 200.7 s and time 185.9 s give 200,
            // while time 210 s gives 210. Other actions use the elapsed time, e.g. 185.9 s gives
            // 185.
            userEvent.Offset = action == UserEventAction.PlayEnded ? (int?)Math.Max((int)playerDetails.Duration.TotalSeconds, (int)time.TotalSeconds) : (int)time.TotalSeconds;
            userEvent.Target = UserEventTarget.Location;

            // Motion data is optional. Activity is set only when a monitor exists, reports support
            // and returns a non-null reading.
            if (this._motionMonitor != null)
            {
                var isSupported = await this._motionMonitor.IsSupportedAsync();
                if (isSupported)
                {
                    var reading = await this._motionMonitor.GetCurrentReadingAsync();
                    if (reading != null)
                    {
                        userEvent.Activity = reading.UserEventActivity;
                    }
                }
            }
            
            userEvent.Location = this._deviceLocation.Current;
            userEvent.AudioQuality = playerDetails.Quality;
        }

        /// <summary>
        /// Null details yield an empty Product.
        /// </summary>
        private Product CreateProductFromplayerDetails(IPlayerDetailsBase playerDetails)
        {
            var product = new Product();

            if (playerDetails != null)
            {
                // A non-empty SongId marks radio content and builds the product from the song id
                // alone. Otherwise it is built from track metadata with TakenFrom cleared.
                if (!string.IsNullOrEmpty(playerDetails.SongId))
                {
                    product = Product.FromRadioMetadata(playerDetails.SongId);
                }
                else
                {
                    product = Product.FromTrackMetadata(playerDetails.ArtistName, playerDetails.SongName, playerDetails.Duration, playerDetails.GenreName, playerDetails.AlbumName);
                    product.TakenFrom = null;
                }
            }
            return product;
        }

        private Mix BuildMix(IPlayerDetailsBase playerDetails)
        {
            var mix = new Mix();

            // Without a registered source the mix keeps its defaults; IsOffline and Seeds are
            // filled only after registration.
            if (this._playerAnalytics == null)
            {
                return mix;
            }

            mix.IsOffline = !playerDetails.IsStreaming;
            mix.Seeds = this._playerAnalytics.Seeds;

            return mix;
        }
        
        /// <summary>
        /// Must be called exactly once with a non-null source. A null source throws
        /// ArgumentNullException, and a second call throws InvalidOperationException before any
        /// extra handler is attached.
        /// </summary>
        public void RegisterEventGenerator(IPlayerAnalytics playerAnalytics)
        {
            if (playerAnalytics == null)
            {
                throw new ArgumentNullException("playerAnalytics");
            }
            if (this._playerAnalytics != null)
            {
                throw new InvalidOperationException("Player analytics should be assigned once");
            }
            this._playerAnalytics = playerAnalytics;
            this._playerAnalytics.PlayerActionChanged += this.OnPlayerActionChanged;
        }

        /// <summary>
        /// Copies the source URI, navigate URI and source tag from the navigation fields onto the
        /// event.
        /// </summary>
        private void DecorateUserEventWithNavigatingProperties(UserEvent userEvent, NavigationFields navigationFields)
        {
            userEvent.SourceUri = navigationFields.SourceUri;
            userEvent.NavigateUri = navigationFields.NavigateUri;
            userEvent.SourceTag = navigationFields.SourceTag;
        }
    }
}
