/*
 * Sends VAST tracking requests for an advert's linear creative as playback moves on.
 * SetCurrentPlayState is the entry point. On Playing, it loads the advert's position-based
 * tracking events into TrackingEvents and starts a 500 ms repeating timer. Each tick compares the
 * position from the registered delegate with each item's TriggerInterval, calls the due URIs
 * through the music client, and drops the items whose call succeeded. Pause and resume events are
 * sent directly on state changes, and a shared paused flag makes sure resume follows a pause.
 * Companion ad events are sent once until ResetCompanionAdTrackingState clears the flag.
 */
using System.Threading.Tasks;
using Nokia.Music.Features.Player;
using Nokia.Music.Features.Utilities.Logging;
using Nokia.Music.Features.Utilities.Timers;
using Nokia.Music.Private.Types.Advertising.Vast;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Nokia.Music.Features.Advertising
{
    public class TrackingController : ITrackingController
    {
        /// <summary>
        /// Guards TrackingEvents and _firingTrackingEvents, which are used by both the timer
        /// callback and the state-change calls.
        /// </summary>
        private readonly object _collectionLock = new object();
        /// <summary>
        /// Guards _trackPaused between the pause and resume paths.
        /// </summary>
        private object _pauseLock = new object();
        private ITimedEvent _playbackTimer;

        /// <summary>
        /// Supplies the current playback position on each tick, compared against TriggerInterval;
        /// while it is null, ticks do nothing.
        /// </summary>
        private Func<double> _trackingMethod;
        private IMusicClient _musicClient;
        private bool _trackPaused;
        /// <summary>
        /// Details whose events are currently loaded, used to tell a repeated Playing report for
        /// the same song from a new advert.
        /// </summary>
        private IPlayerDetailsBase _currentPlayerDetails;
        /// <summary>
        /// Set by the first companion call and cleared only by ResetCompanionAdTrackingState or by
        /// a Playing report with no advert.
        /// </summary>
        private bool _executedTrackingEventsForCompanion;
        /// <summary>
        /// True while a tick is awaiting requests, so an overlapping tick returns at once instead
        /// of sending the same due items a second time.
        /// </summary>
        private bool _firingTrackingEvents;

        public List<TrackingItem> TrackingEvents { get; private set; }

        public TrackingController(ITimedEvent playbackTimer, IMusicClient musicClient)
        {
            TrackingEvents = new List<TrackingItem>();
            _executedTrackingEventsForCompanion = false;

            if (playbackTimer == null)
            {
                throw new ArgumentNullException("playbackTimer");
            }

            _playbackTimer = playbackTimer;

            if (musicClient == null)
            {
                throw new ArgumentNullException("musicClient");
            }

            _musicClient = musicClient;
        }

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

        private void RegisterTrackingEvents(IPlayerDetailsBase playerDetails)
        {
            // With no advert everything is torn down, including the companion flag, so the next
            // advert can send its companion events again.
            if (playerDetails == null || playerDetails.Advert == null)
            {
                ResetCompanionAdTrackingState();
                _playbackTimer.Stop();
                ClearTrackingEvents();
                _currentPlayerDetails = null;
                return;
            }

            // Playing reported again for the same song, for example after a pause, keeps the
            // unfired items, so events already sent are not repeated.
            if (_currentPlayerDetails != null && _currentPlayerDetails.SongId == playerDetails.SongId)
            {
                return;
            }

            ClearTrackingEvents();

            // only linear events.
            var creative = playerDetails.Advert.Creatives.FirstOrDefault(x => x.Linear != null);
            // The list has already been cleared here, so without a linear creative nothing stays
            // to be polled.
            if (creative == null)
            {
                _playbackTimer.Stop();
                _currentPlayerDetails = null;
                return;
            }

            _currentPlayerDetails = playerDetails;

            lock (_collectionLock)
            {
                // Pause and Resume are left out because they depend on state changes, not
                // position; RaisePauseTracking and RaiseResumeTracking send them.
                foreach (var item in creative.Linear.TrackingEvents.Where(x => x.Event != TrackingEventType.Pause && x.Event != TrackingEventType.Resume))
                {
                    var newItem = new TrackingItem(playerDetails.Duration, item);
                    Logger.Debug(this, "Add Tracking Item {0}, {1}, {2}", newItem.Event, newItem.TriggerInterval, newItem.Uri);
                    TrackingEvents.Add(newItem);
                }
            }

            StartPolling();
        }

        private void StartPolling()
        {
            // Because of the 500 ms period, an event can be sent up to about half a second after
            // its trigger point.
            _playbackTimer.Start(TimeSpan.FromMilliseconds(500), ExecuteTrackingEventsAsync, true);
        }

        /// <summary>
        /// Async void fits the timer callback signature, so each tracking call has its own
        /// try/catch to keep exceptions inside this method.
        /// </summary>
        private async void ExecuteTrackingEventsAsync()
        {
            if (_trackingMethod != null)
            {
                List<TrackingItem> itemsToFire;
                lock (_collectionLock)
                {
                    if (_firingTrackingEvents)
                    {
                        return;
                    }

                    // Filtering works on a copy, so a Clear or Add from a state change cannot
                    // change the list while it is being enumerated.
                    var list = TrackingEvents.ToList();
                    // Example: at position 7.5, items with TriggerInterval 0 and 5 are due and one
                    // with 10 waits for a later tick.
                    itemsToFire = list.Where(x => x.TriggerInterval <= _trackingMethod()).ToList();
                    _firingTrackingEvents = true;
                }

                try
                {
                    foreach (var matchingEvent in itemsToFire)
                    {
                        Logger.Debug(this, "Tracking MatchingEvent {0}, {1}, {2}", matchingEvent.Uri, matchingEvent.TriggerInterval, matchingEvent.Event);
                        try
                        {
                            await CallTrackingUriAsync(matchingEvent.Uri);
                            // Only a successful call removes the item; a failed item stays in the
                            // list and is tried again on the next tick.
                            RemoveTrackingEvent(matchingEvent);
                        }
                        catch (Exception ex)
                        {
                            Logger.Debug(this, "Tracking call failed {0}, {1}", matchingEvent.Uri, ex.Message);
                        }
                    }
                }
                finally
                {
                    // Runs even if enumeration throws, otherwise every later tick would see the
                    // flag set and send nothing again.
                    lock (_collectionLock)
                    {
                        _firingTrackingEvents = false;
                    }
                }
            }
        }

        private void RemoveTrackingEvent(TrackingItem matchingEvent)
        {
            TrackingEvents.Remove(matchingEvent);
        }

        private async Task CallTrackingUriAsync(Uri uri)
        {
            TrackingEventRequestHandler trackingEvent = new TrackingEventRequestHandler();
            trackingEvent.SetTrackingUri(uri);
            await _musicClient.ExecuteCustomAsync(trackingEvent);
        }

        /// <summary>
        /// Call the necessary Vast tracking events based upon the current PlayerState
        /// </summary>
        public async Task SetCurrentPlayState(PlayerState playerState, IPlayerDetailsBase playerDetailsAdvert)
        {
            // States other than Playing and Paused send nothing and leave the loaded events and
            // timer as they are; an unknown value throws.
            switch (playerState)
            {
                case PlayerState.Closed:
                case PlayerState.Opening:
                case PlayerState.Buffering:
                case PlayerState.Stopped:
                case PlayerState.Error:
                    break;

                case PlayerState.Playing:
                    // Registration runs before the resume check, so a new advert's events are
                    // loaded even when no pause was recorded.
                    RegisterTrackingEvents(playerDetailsAdvert);
                    await RaiseResumeTracking(playerDetailsAdvert);
                    break;

                case PlayerState.Paused:
                    await RaisePauseTracking(playerDetailsAdvert);
                    break;

                default:
                    throw new ArgumentOutOfRangeException("playerState");
            }
        }

        public void ResetCompanionAdTrackingState()
        {
            _executedTrackingEventsForCompanion = false;
        }

        public async Task ExecuteCompanionAdTrackingEventsAsync(TrackingEventType eventType,  TrackingEvent[] trackingEvents)
        {
            if (_executedTrackingEventsForCompanion)
            {
                return; // so to avoid event and impression spamming we only execute once per advert play.
            }

            // The flag is set before the loop, so if a call throws, the remaining matching events
            // are skipped until the flag is reset.
            _executedTrackingEventsForCompanion = true;

            foreach (TrackingEvent trackingEvent in trackingEvents)
            {
                if (trackingEvent.Event == eventType)
                {
                    await CallTrackingUriAsync(trackingEvent.Url);
                }
            }
        }

        private async Task RaiseResumeTracking(IPlayerDetailsBase playerDetailsAdvert)
        {
            bool wasPaused = false;
            // Reading and clearing the flag together under the lock means one pause yields at most
            // one resume, even if Playing is reported twice.
            lock (_pauseLock)
            {
                if (_trackPaused)
                {
                    _trackPaused = false;
                    wasPaused = true;
                }
            }

            if (wasPaused)
            {
                await FindAndExecuteTracking(playerDetailsAdvert, TrackingEventType.Resume);
            }
        }

        private async Task RaisePauseTracking(IPlayerDetailsBase playerDetailsAdvert)
        {
            lock (_pauseLock)
            {
                // Every Paused report sends pause events, including repeated reports with no
                // resume in between.
                _trackPaused = true;
            }

            await FindAndExecuteTracking(playerDetailsAdvert, TrackingEventType.Pause);
        }

        private async Task FindAndExecuteTracking(IPlayerDetailsBase playerDetailsAdvert, TrackingEventType trackingEvent)
        {
            if (playerDetailsAdvert != null && playerDetailsAdvert.Advert != null)
            {
                Creative creative = playerDetailsAdvert.Advert.Creatives.FirstOrDefault(x => x.Linear != null);
                if (creative != null)
                {
                    var events = creative.Linear.TrackingEvents.Where(x => x.Event == trackingEvent);
                    if (events != null)
                    {
                        // Calls are awaited in order, and an exception stops the rest and reaches
                        // the caller of SetCurrentPlayState.
                        foreach (TrackingEvent trackingEventItem in events)
                        {
                            Logger.Debug(this, "Tracking Called{0} Uri {1}", trackingEvent, trackingEventItem.Url);
                            await CallTrackingUriAsync(trackingEventItem.Url);
                        }
                    }
                }
            }
        }
    }
}
