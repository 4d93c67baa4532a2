/*
 * Turns player action changes into playback analytics events and sends them from the background.
 * RecordPlayerActionChange checks its inputs, snapshots the player details and dispatches to
 * CreateEventWithPlaybackPropertiesAsync. That method builds the core event, adds mix, track,
 * offset, motion and location data, then sets play type, priority and subscription. SendEventAsync
 * then decides whether the action may be sent and ensures anonymous account state before handing
 * the event to the engine.
 */
using System;
using System.Net.NetworkInformation;
using System.Threading.Tasks;
using GarvaTo.Features.Account;
using GarvaTo.Features.Account.Subscriptions;
using GarvaTo.Features.MotionMonitor;
using GarvaTo.Features.Player;
using GarvaTo.Features.Playlists.PlaylistProviders;
using GarvaTo.Features.UserHistory;
using GarvaTo.Features.Utilities;
using GarvaTo.Features.Utilities.Logging;
using Nokia.Music.Types;
using ProductType = Nokia.Music.Types.Product;
using EventPriority = Nokia.Music.Private.Types.PrivatePartials.EventPriority;

namespace GarvaTo.Features.Analytics.Collectors
{
    public class PlaybackAnalyticsCollector : IPlaybackAnalyticsCollector
    {
        private readonly IDispatcher _dispatcher;
        private readonly IAnalyticsSettings _analyticsSettings;
        private readonly IAnalyticsEngine _analyticsEngine;
        private readonly IAccount _account;
        private readonly IMotionMonitor _motionMonitor;
        private readonly IDeviceLocation _deviceLocation;
        private IFtuModel _ftuModel;
        private ISubscriptions _subscriptions;

        public PlaybackAnalyticsCollector(IDispatcher dispatcher,
            IAnalyticsSettings analyticsSettings,
            IAccount account,
            IAnalyticsEngine analyticsEngine,
            IMotionMonitor motionMonitor,
            IFtuModel ftuModel,
            IDeviceLocation devicelocation,
            ISubscriptions subscriptions)
        {
            _dispatcher = dispatcher;
            _analyticsSettings = analyticsSettings;
            _account = account;
            _analyticsEngine = analyticsEngine;
            _motionMonitor = motionMonitor;
            _ftuModel = ftuModel;
            _deviceLocation = devicelocation;
            _subscriptions = subscriptions;
        }

        public async Task FlushAsync()
        {
            await _analyticsEngine.FlushAsync();
        }

        /// <summary>
        /// Null details or provider drop the action silently, and they are logged only under a
        /// debugger. Adverts are never recorded.
        /// </summary>
        public void RecordPlayerActionChange(PlayerAction playerAction, IPlayerDetails playerDetails, TimeSpan time, IPlaylistProvider playlistProvider)
        {
            if (playerDetails == null)
            {
    	        if (System.Diagnostics.Debugger.IsAttached)
        	    {
                    Logger.Info(this, "Player details is unexpectantly null.  PlayerAction is " + playerAction);
                }
		        return;
	        }

            if (playlistProvider == null)
            {
    	        if (System.Diagnostics.Debugger.IsAttached)
        	    {
                    Logger.Info(this, "PlaylistProvider is unexpectantly null.  PlayerAction is " + playerAction);
                }
		        return;
	        }

            // Cloned on the calling thread so the background work reads the details as they were
            // at this action, not as the player later changes them.
            IPlayerDetails playerDetailsClone = playerDetails.Clone();

            if (playerDetailsClone.Advert != null)
            {
                Logger.Info(this, "Not recording player action on advert");
                return;
            }

            // Not awaited here. The caller returns before the event is built or sent, and any
            // failure surfaces only through the dispatcher.
            _dispatcher.ToBackground(() => CreateEventWithPlaybackPropertiesAsync(playerDetailsClone, time, playerAction.ToPlaybackEventAction(), playlistProvider));
        }

        /// <summary>
        /// The order matters: decoration sets Mix, which ValidateShouldSendEvent reads later in
        /// SendEventAsync.
        /// </summary>
        private async Task CreateEventWithPlaybackPropertiesAsync(IPlayerDetails playerDetails, TimeSpan time, UserEventAction action, IPlaylistProvider playlistProvider)
        {
            var userEvent = BuildUserEventCore(action);
            await DecorateUserEventWithPlaybackProperties(action, userEvent, playerDetails, time, playlistProvider);

            userEvent.PlayType = playlistProvider.PlayType;

            // These may be set for other events and stored in the cache.
            userEvent.Priority = EventPriority.Default;

            // Runs after the action is final, because FreebieTracksAvailable events never get a
            // subscription id.
            ApplySubscriptionInfo(userEvent);

            await SendEventAsync(userEvent);
        }

        private void ApplySubscriptionInfo(UserEvent userEvent)
        {
            if (_subscriptions.ActiveSubscription != null && userEvent.Action != UserEventAction.FreebieTracksAvailable)
            {
                userEvent.SubscriptionId = _subscriptions.ActiveSubscription.Id;
            }
        }

        /// <summary>
        /// Every event carries the current experiment variant list, read when the event is built.
        /// </summary>
        private UserEvent BuildUserEventCore(UserEventAction action)
        {
            return new UserEvent
            {
                Action = action,
                Variants = _ftuModel.VariantList
            };
        }

        /// <summary>
        /// Both gates must pass. Validation runs first, so EnsureAnonStateAsync is only awaited for
        /// events that may be sent. If it returns false, the event is dropped.
        /// </summary>
        private async Task SendEventAsync(UserEvent userEvent)
        {
            Logger.Debug(this, "Trying to send user history event. Checking whether send is required");
            bool sendRequired = ValidateShouldSendEvent(userEvent);

            if (sendRequired)
            {
                sendRequired = await _account.EnsureAnonStateAsync();
            }

            if (sendRequired)
            {
                _analyticsEngine.Process(userEvent);
            }
        }

        /// <summary>
        /// Chooses a send rule per action. Actions not listed throw, so any new action value must
        /// be added to a case.
        /// </summary>
        private bool ValidateShouldSendEvent(UserEvent userEvent)
        {
            switch (userEvent.Action)
            {
                case UserEventAction.NavigationAuxiliary:
                case UserEventAction.Play:
                case UserEventAction.Pause:
                case UserEventAction.End:
                case UserEventAction.FreebieTracksAvailable:
                    // Events built by this class always have a non-null Mix, so for these actions
                    // this check passes even with analytics disabled.
                    return userEvent.Mix != null || _analyticsSettings.MusicAnalyticsEnabled;

                case UserEventAction.Skip:
                case UserEventAction.StartBoundarySkip:
                case UserEventAction.EndBoundarySkip:
                case UserEventAction.DownTimeError:
                case UserEventAction.Seek:
                case UserEventAction.DataDirect:
                    // These actions are sent whatever the analytics setting is.
                    return true;

                case UserEventAction.Unknown:
                case UserEventAction.View:
                case UserEventAction.Navigation:
                case UserEventAction.Download:
                    // These actions are sent only when analytics is enabled.
                    return _analyticsSettings.MusicAnalyticsEnabled;

                default:
                    throw new ArgumentOutOfRangeException("userEvent", "Handle your enum value explicitly.");
            }
        }

        /// <summary>
        /// Fills in event fields from the playlist provider, player details, motion monitor and
        /// device location.
        /// </summary>
        private async Task DecorateUserEventWithPlaybackProperties(UserEventAction action,
            UserEvent userEvent, IPlayerDetails playerDetails, TimeSpan time, IPlaylistProvider playlistProvider)
        {

            // An empty session id leaves PlaySessionId unset, but the mix is still built.
            if (playlistProvider != null)
            {
                //playback session
                if (!String.IsNullOrEmpty(playlistProvider.SessionId))
                {
                    userEvent.PlaySessionId = playlistProvider.SessionId;
                }
                userEvent.Mix = BuildMix(playlistProvider);
            }
            else
            {
                //need to fire off the event if no PlaylistProvider
                userEvent.Mix = new Mix();
            }

            // For Play the offset is capped at the whole-second track length, so a time of 250s on
            // a 200s track gives 200. Casts truncate, so 5.9s gives 5 for any action.
            if (action != UserEventAction.FreebieTracksAvailable)
            {
                userEvent.Target = UserEventTarget.Track;
                userEvent.Product = CreateProductFromplayerDetails(playerDetails);

                // For Play the offset is the smaller of the track length and the given time.
                // Example: a 200s track with time 5s gives 5; for Pause at 5s it gives 5.
                userEvent.Offset = action == UserEventAction.Play ? Math.Min((int)playerDetails.Duration.TotalSeconds, (int)time.TotalSeconds) : (int)time.TotalSeconds;

                userEvent.AudioQuality = playerDetails.Quality;
            }

            // Activity is set only when a monitor exists, reports support and returns a reading.
            // Otherwise it stays unset.
            if (_motionMonitor != null)
            {
                bool motionMonitorIsSupported = await _motionMonitor.IsSupportedAsync();
                if (motionMonitorIsSupported)
                {
                    var motionReading = await _motionMonitor.GetCurrentReadingAsync();
                    if (motionReading != null)
                    {
                        userEvent.Activity = motionReading.UserEventActivity;
                    }
                }
            }

            // Set for every event, including FreebieTracksAvailable.
            userEvent.Location = _deviceLocation.Current;
        }

        /// <summary>
        /// Returns an empty product for null details.
        /// </summary>
        private ProductType CreateProductFromplayerDetails(IPlayerDetails playerDetails)
        {
            ProductType productType = new ProductType();
            if (playerDetails != null)
            {
                if (!String.IsNullOrEmpty(playerDetails.SongId))
                {
                    // A song id takes precedence, so radio metadata is used even when artist and
                    // title are also present.
                    productType = ProductType.FromRadioMetadata(playerDetails.SongId);
                }
                else
                {
                    // Without a song id, the product is built from track metadata and TakenFrom is
                    // then cleared.
                    productType = ProductType.FromTrackMetadata(playerDetails.ArtistName, playerDetails.SongName, playerDetails.Duration, playerDetails.GenreName, playerDetails.AlbumName);
                    productType.TakenFrom = null;
                }
            }
            return productType;
        }

        /// <summary>
        /// A null provider gives an empty Mix rather than null.
        /// </summary>
        private Mix BuildMix(IPlaylistProvider playlistProvider)
        {
            var mix = new Mix();
            if (playlistProvider == null)
            {
                return mix;
            }

            // A provider that is not streaming is reported as offline.
            mix.IsOffline = !playlistProvider.IsStreamingPlaylist;
            mix.Seeds = playlistProvider.Seeds;
            return mix;
        }
    }
}
