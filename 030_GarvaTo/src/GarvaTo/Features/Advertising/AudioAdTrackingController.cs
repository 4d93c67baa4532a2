/*
 * Sends ad tracking requests for an audio advert as it plays. On Playing, the advert's impression
 * URIs are sent once per song and its linear creative's tracking events, other than Pause and
 * Resume, are queued as items with trigger points; a looping 500 ms timer then reads the playback
 * position through a registered delegate and sends each item whose trigger has been reached. Pause
 * and Resume requests go out directly from play-state changes, and companion ad events use a
 * separate one-shot path. The queue is guarded by one lock and the pause flag by another.
 */
using GarvaTo.Features.Player;
using GarvaTo.Features.Utilities.Logging;
using GarvaTo.Features.Utilities.Timers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Nokia.Music.Private.Types.Advertising.Vast;
using Nokia.Music;
using Creative = Nokia.Music.Private.Types.Advertising.Vast.Creative;
using TrackingEvent = Nokia.Music.Private.Types.Advertising.Vast.TrackingEvent;
using TrackingEventType = Nokia.Music.Private.Types.Advertising.Vast.TrackingEventType;

namespace GarvaTo.Features.Advertising
{
    public class AudioAdTrackingController : IAudioAdTrackingController
    {
        private readonly IDispatcher _dispatcher;
        private readonly IMusicClient _musicClient;
        private readonly ITimedEvent _playbackTimer;
        private readonly object _collectionLock = new object();
        /// <summary>
        /// Supplies the current playback position; until it is registered the timer ticks send
        /// nothing.
        /// </summary>
        private Func<double> _trackingMethod;
        private object _pauseLock = new object();
        /// <summary>
        /// Set on every pause and cleared by the next resume, so a Resume request is sent only
        /// after a Pause.
        /// </summary>
        private bool _trackPaused;
        private object _playerDetailsLock = new object();
        /// <summary>
        /// Advert currently tracked; its SongId stops repeated Playing notifications for the same
        /// song from resending impressions or rebuilding the queue.
        /// </summary>
        private IPlayerDetails _currentPlayerDetails;
        /// <summary>
        /// One-shot flag for companion tracking, cleared only through
        /// ResetCompanionAdTrackingState.
        /// </summary>
        private bool _executedTrackingEventsForCompanion;

        public AudioAdTrackingController(ITimedEvent playbackTimer, IMusicClient musicClient, IDispatcher dispatcher)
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
            // With no details or no advert, all tracking state is torn down: companion flag reset,
            // timer stopped, queue emptied, current advert forgotten.
            if (playerDetails == null || playerDetails.Advert == null)
            {
                ResetCompanionAdTrackingState();
                StopPolling();
                ClearTrackingEvents();
                _currentPlayerDetails = null;
                return;
            }

            Creative linearCreative;
            lock (_playerDetailsLock)
            {
                if (_currentPlayerDetails != null && _currentPlayerDetails.SongId == playerDetails.SongId)
                {
                    return; //Tracking already registered
                }
                _currentPlayerDetails = playerDetails;
            }

            ClearTrackingEvents();
            SendImpressionUris(playerDetails.Advert.ImpressionUris);

            linearCreative = playerDetails.Advert.Creatives.FirstOrDefault(x => x.Linear != null);
            // Without a linear creative the queue stays empty, but polling still starts.
            if (linearCreative == null)
            {
                StartPolling();
                return;
            }

            lock (_collectionLock)
            {
                // Pause and Resume are left out because they follow play-state changes rather than
                // position and are sent by FindAndExecuteTracking.
                foreach (var trackingEvent in linearCreative.Linear.TrackingEvents.Where(x => x.Event != TrackingEventType.Pause && x.Event != TrackingEventType.Resume).ToList())
                {
                    // The item takes the advert's duration along with the event; its
                    // TriggerInterval is what each timer tick compares with the position.
                    var trackingItem = new TrackingItem(playerDetails.Duration, trackingEvent);
                    Logger.Debug(this, "Add Tracking Item {0}, {1}, {2}", trackingItem.Event, trackingItem.TriggerInterval, trackingItem.Uri);
                    TrackingEvents.Add(trackingItem);
                }
            }

            StartPolling();
        }

        private void SendImpressionUris(Uri[] impressionUris)
        {
            if (impressionUris == null)
            {
                return;
            }

            foreach (var impressionUri in impressionUris)
            {
                Logger.Debug(this, "Tracking Impression Uri {0}", impressionUri);
                // Each impression is handed to the background dispatcher without awaiting, so
                // Playing handling does not wait on the network.
                _dispatcher.ToBackground(() => CallTrackingUriAsync(impressionUri));
            }
        }

        private void StartPolling()
        {
            // Loops every 500 ms until StopPolling, so a request can go out up to one tick after
            // its trigger is reached.
            _playbackTimer.Start(TimeSpan.FromMilliseconds(500), ExecuteTrackingEventsAsync, looping: true);
        }

        private void StopPolling()
        {
            _playbackTimer.Stop();
        }

        /// <summary>
        /// The handler is async void because the timer needs an Action, so a failed tracking
        /// request has no caller to reach and is logged here.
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
                // Due items are found and removed under the lock before any request is sent, so
                // each is sent at most once even if ticks overlap. Example: at position 15.2 with
                // triggers 0, 7.5, 15 and 22.5, the first three are sent and 22.5 stays queued.
                var trackingEvents = TrackingEvents.ToList();
                var currentPosition = _trackingMethod();
                matchingEvents = trackingEvents.Where(x => x.TriggerInterval <= currentPosition).ToList();

                foreach (var matchingEvent in matchingEvents)
                {
                    RemoveTrackingEvent(matchingEvent);
                }
            }

            // Requests run outside the lock, one after another; a failure is logged, the loop
            // moves on, and the failed item is not queued again.
            foreach (var matchingEvent in matchingEvents)
            {
                Logger.Debug(this, "Tracking MatchingEvent {0}, {1}, {2}", matchingEvent.Uri, matchingEvent.TriggerInterval, matchingEvent.Event);
                try
                {
                    await CallTrackingUriAsync(matchingEvent.Uri);
                }
                catch (Exception ex)
                {
                    Logger.Debug(this, "Tracking MatchingEvent failed {0}, {1}", matchingEvent.Uri, ex.Message);
                }
            }
        }

        private void RemoveTrackingEvent(TrackingItem matchingEvent)
        {
            TrackingEvents.Remove(matchingEvent);
        }

        private async Task CallTrackingUriAsync(Uri uri)
        {
            // A new request handler per call, so concurrent sends never share one;
            // ConfigureAwait(false) keeps the continuation off the captured context.
            var trackingEventRequestHandler = new TrackingEventRequestHandler();
            trackingEventRequestHandler.SetTrackingUri(uri);
            await _musicClient.ExecuteCustomAsync(trackingEventRequestHandler).ConfigureAwait(false);
        }

        public async Task SetCurrentPlayState(PlayerState playerState, IPlayerDetails playerDetailsAdvert)
        {
            // Playing registers the advert before Resume tracking so a new song's queue exists
            // first; states with no tracking role are ignored and any other value throws.
            switch (playerState)
            {
                case PlayerState.Playing:
                    RegisterTrackingEvents(playerDetailsAdvert);
                    await RaiseResumeTracking(playerDetailsAdvert);
                    break;
                case PlayerState.Paused:
                    await RaisePauseTracking(playerDetailsAdvert);
                    break;
                case PlayerState.Closed:
                case PlayerState.Opening:
                case PlayerState.Buffering:
                case PlayerState.Stopped:
                case PlayerState.Error:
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
            // The flag is set before the loop, so only the first call after a reset sends
            // anything, whatever eventType later calls pass.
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
                // Returns early unless a pause was recorded, so the first Playing of an advert
                // sends no Resume.
                if (!_trackPaused)
                {
                    return;
                }
                _trackPaused = false;
            }

            await FindAndExecuteTracking(playerDetailsAdvert, TrackingEventType.Resume);
        }

        private async Task RaisePauseTracking(IPlayerDetails playerDetailsAdvert)
        {
            lock (_pauseLock)
            {
                // Every Paused notification sends Pause requests, repeated ones included.
                _trackPaused = true;
            }

            await FindAndExecuteTracking(playerDetailsAdvert, TrackingEventType.Pause);
        }

        /// <summary>
        /// Requests for the given event are sent in order and awaited one by one; unlike the timer
        /// path, a failed request is not caught here and reaches the SetCurrentPlayState caller.
        /// </summary>
        private async Task FindAndExecuteTracking(IPlayerDetails playerDetailsAdvert, TrackingEventType trackingEvent)
        {
            if (playerDetailsAdvert == null || playerDetailsAdvert.Advert == null)
            {
                return;
            }

            var linearCreative = playerDetailsAdvert.Advert.Creatives.FirstOrDefault(x => x.Linear != null);
            if (linearCreative == null)
            {
                return;
            }

            var linearTrackingEvents = linearCreative.Linear.TrackingEvents.Where(x => x.Event == trackingEvent);
            if (linearTrackingEvents != null)
            {
                foreach (var fireTrackingEvent in linearTrackingEvents)
                {
                    Logger.Debug(this, "Tracking Called{0} Uri {1}", trackingEvent, fireTrackingEvent.Url);
                    await CallTrackingUriAsync(fireTrackingEvent.Url);
                }
            }
        }
    }
}
