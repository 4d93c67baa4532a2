/*
 * Sends advert tracking calls through the music client. A Playing state with a new advert sends
 * its impression URIs, builds position-based items from the first creative with a Linear part and
 * starts a 500 ms timer. Each tick reads the registered play position and fires, then removes,
 * every item whose trigger interval has been reached. Pause and Resume are sent directly on state
 * changes, while companion events go through a separate one-shot flag.
 */
namespace GarvaTo.Features.Advertising
{
    using System;
    using GarvaTo.Features.Player;
    using GarvaTo.Features.Utilities.Timers;
    using Nokia.Music.Private.Types.Advertising.Vast;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using Nokia.Music;

    public class TrackingController : ITrackingController
    {
        private readonly IDispatcher _dispatcher;
        private readonly IMusicClient _musicClient;
        private readonly ITimedEvent _playbackTimer;
        private readonly object _collectionLock = new object();
        /// <summary>
        /// Source of the current play position. Until it is registered, every timer tick returns
        /// without firing anything.
        /// </summary>
        private Func<double> _trackingMethod;
        private object _pauseLock = new object();
        /// <summary>
        /// Set on Paused so that the next Playing state knows to send Resume tracking.
        /// </summary>
        private bool _trackPaused;
        /// <summary>
        /// The advert currently registered. It is compared by SongId so that repeated Playing
        /// states for the same advert do not register it again.
        /// </summary>
        private IPlayerDetails _currentPlayerDetails;
        private object _playerDetailsLock = new object();
        private bool _executedTrackingEventsForCompanion;

        public TrackingController(ITimedEvent playbackTimer, IMusicClient musicClient, IDispatcher dispatcher)
        {
            TrackingEvents = new List<TrackingItem>();
            _executedTrackingEventsForCompanion = false;
            _playbackTimer = playbackTimer;
            _musicClient = musicClient;
            _dispatcher = dispatcher;
        }

        public List<TrackingItem> TrackingEvents { get; private set; }

        public void RegisterPlayPostionMethod(Func<double> trackingMethod)
        {
            _trackingMethod = trackingMethod;
        }

        public void ClearTrackingEvents()
        {
            lock (_collectionLock)
            {
                TrackingEvents.Clear();
            }
        }

        private void RegisterTrackingEvents(IPlayerDetails playerDetails)
        {
            // No advert is playing, so all tracking state is torn down, including the companion
            // flag, and the next advert starts fresh.
            if (playerDetails == null || playerDetails.Advert == null)
            {
                ResetCompanionAdTrackingState();
                StopPolling();
                ClearTrackingEvents();
                _currentPlayerDetails = null;
                return;
            }

            Creative creative = null;

            lock (_playerDetailsLock)
            {
                // The same SongId means this Playing state is a resume or a repeat for the advert
                // already registered. Impressions are not sent again, and pending items are kept.
                if (_currentPlayerDetails != null && _currentPlayerDetails.SongId == playerDetails.SongId)
                {
                    return;
                }

                _currentPlayerDetails = playerDetails;
            }
            
            ClearTrackingEvents();

            SendImpressionUris(playerDetails.Advert.ImpressionUris);

            creative = playerDetails.Advert.Creatives.FirstOrDefault(x => x.Linear != null);
            
            // With no linear creative there is nothing position-based to track. The timer still
            // starts, but its ticks find an empty list.
            if(creative == null)
            {
                StartPolling();
                return;
            }

            lock (_collectionLock)
            {
                // Pause and Resume are left out because they depend on player state rather than
                // position. FindAndExecuteTracking sends them from SetCurrentPlayState.
                foreach (var trackingEvent in creative.Linear.TrackingEvents.Where(x => x.Event != TrackingEventType.Pause && x.Event != TrackingEventType.Resume).ToList())
                {
                    var item = new TrackingItem(playerDetails.Duration, trackingEvent);

                    Features.Utilities.Logging.Logger.Debug(this, "Add Tracking Item {0}, {1}, {2}", item.Event, item.TriggerInterval, item.Uri);

                    this.TrackingEvents.Add(item);
                }
            }

            StartPolling();
        }

        private void SendImpressionUris(Uri[] impressionUris)
        {
            if (impressionUris != null)
            {
                foreach (var impressionUri in impressionUris)
                {
                    Features.Utilities.Logging.Logger.Debug(this, "Tracking Impression Uri {0}", impressionUri);

                    // Each impression call is handed to the dispatcher's background queue and is
                    // not awaited, so registration goes on without waiting for the network.
                    _dispatcher.ToBackground(new Func<Task>(() => CallTrackingUriAsync(impressionUri)));
                }
            }
        }

        private void StartPolling()
        {
            _playbackTimer.Start(TimeSpan.FromMilliseconds(500), this.ExecuteTrackingEventsAsync, true);
        }

        private void StopPolling()
        {
            _playbackTimer.Stop();
        }

        /// <summary>
        /// Runs as the timer callback, hence async void. Failures of individual tracking calls are
        /// caught and logged below so they do not escape.
        /// </summary>
        private async void ExecuteTrackingEventsAsync()
        {
            if (_trackingMethod == null)
            {
                return;
            }

            List<TrackingItem> matchingEvents;

            lock (_collectionLock)
            {
                var eventList = this.TrackingEvents.ToList();

                var currentTime = _trackingMethod.Invoke();

                // Example: at position 7.5, with items triggering at 0, 5 and 15, the first two
                // match and are removed, while 15 waits for a later tick.
                matchingEvents = eventList.Where(x => x.TriggerInterval <= currentTime).ToList();

                // Items are removed under the lock before any call, so each one fires at most
                // once, even when its call fails. Failed calls are not retried.
                foreach (var matchingEvent in matchingEvents)
                {
                    this.RemoveTrackingEvent(matchingEvent);
                }
            }

            // Calls run outside the lock because await cannot occur inside a lock statement, and
            // slow network calls would otherwise hold up registration and clearing.
            foreach (var matchingEvent in matchingEvents)
            {
                Features.Utilities.Logging.Logger.Debug(this, "Tracking MatchingEvent {0}, {1}, {2}", matchingEvent.Uri, matchingEvent.TriggerInterval, matchingEvent.Event);

                try
                {
                    await CallTrackingUriAsync(matchingEvent.Uri);
                }
                catch (Exception ex)
                {
                    Features.Utilities.Logging.Logger.Debug(this, "Tracking call failed {0}, {1}", matchingEvent.Uri, ex.Message);
                }
            }
        }

        private void RemoveTrackingEvent(TrackingItem matchingEvent)
        {
            TrackingEvents.Remove(matchingEvent);
        }

        private async Task CallTrackingUriAsync(Uri uri)
        {
            // A new handler is created for each call and carries the target URI to the music
            // client's custom request execution.
            var trackingEventRequestHandler = new TrackingEventRequestHandler();
            trackingEventRequestHandler.SetTrackingUri(uri);

            await _musicClient.ExecuteCustomAsync(trackingEventRequestHandler).ConfigureAwait(false);
        }

        public async Task SetCurrentPlayState(PlayerState playerState, IPlayerDetails playerDetailsAdvert)
        {
            switch (playerState)
            {
                case PlayerState.Playing:
                    RegisterTrackingEvents(playerDetailsAdvert);
                    await this.RaiseResumeTracking(playerDetailsAdvert);
                    break;
                case PlayerState.Paused:
                    await this.RaisePauseTracking(playerDetailsAdvert);
                    break;
                case PlayerState.Buffering:
                case PlayerState.Closed:
                case PlayerState.Error:
                case PlayerState.Opening:
                case PlayerState.Stopped:
                    break;
                default:
                    throw new ArgumentOutOfRangeException("playerState");
            }
        }

        public void ResetCompanionAdTrackingState()
        {
            _executedTrackingEventsForCompanion = false;
        }

        public async Task ExecuteCompanionAdTrackingEventsAsync(TrackingEventType eventType, TrackingEvent[] trackingEvents)
        {
            // Only the first call after a reset sends anything. The flag is set before the loop,
            // so it stays set even if no event matches or a call throws.
            if (!_executedTrackingEventsForCompanion)
            {
                _executedTrackingEventsForCompanion = true;

                foreach (var trackingEvent in trackingEvents)
                {
                    if (trackingEvent.Event == eventType)
                    {
                        await CallTrackingUriAsync(trackingEvent.Url);
                    }
                }
            }
        }

        private async Task RaiseResumeTracking(IPlayerDetails playerDetailsAdvert)
        {
            lock (_pauseLock)
            {
                // Resume is sent only after a Pause, so the first Playing state of an advert sends
                // none.
                if (!_trackPaused)
                {
                    return;
                }

                _trackPaused = false;
            }

            await this.FindAndExecuteTracking(playerDetailsAdvert, TrackingEventType.Resume);
        }

        private async Task RaisePauseTracking(IPlayerDetails playerDetailsAdvert)
        {
            lock (_pauseLock)
            {
                // This is set on every Paused state, so repeated Paused notifications each send
                // Pause tracking again.
                _trackPaused = true;
            }

            await this.FindAndExecuteTracking(playerDetailsAdvert, TrackingEventType.Pause);
        }

        private async Task FindAndExecuteTracking(IPlayerDetails playerDetailsAdvert, TrackingEventType trackingEvent)
        {
            if (playerDetailsAdvert == null || playerDetailsAdvert.Advert == null)
            {
                return;
            }

            // This uses the same first-linear-creative choice as registration, so Pause and Resume
            // come from the creative whose items are polled.
            var creative = playerDetailsAdvert.Advert.Creatives.FirstOrDefault(x => x.Linear != null);

            if (creative == null)
            {
                return;
            }

            var eventInstances = creative.Linear.TrackingEvents.Where(x => x.Event == trackingEvent);

            if (eventInstances != null)
            {
                // Calls are sent one at a time. Unlike polled items, a failing call propagates to
                // the caller of SetCurrentPlayState.
                foreach (var eventInstance in eventInstances)
                {
                    Features.Utilities.Logging.Logger.Debug(this, "Tracking Called{0} Uri {1}", trackingEvent, eventInstance.Url);
                    await CallTrackingUriAsync(eventInstance.Url);
                }
            }
        }
    }
}
