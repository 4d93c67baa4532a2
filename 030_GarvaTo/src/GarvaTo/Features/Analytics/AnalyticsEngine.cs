/*
 * Collects user events, fills each with client, device, session and account details, drops invalid
 * ones and duplicates, and keeps the rest in a queue guarded by a lock. Process adds events,
 * notifies the cooldown timer and sets a reset event. A loop, started by initialisation, waits on
 * that event and then on the cooldown timer, drains the queue and hands each batch to the batcher
 * on the dispatcher's background. While the account has no token the loop sleeps and events stay
 * queued. StopEngine ends the loop and hands any remaining events to the batcher.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GarvaTo.Features.Account;
using GarvaTo.Features.ClientSpecific;
using GarvaTo.Features.Environment;
using GarvaTo.Features.Errors;
using GarvaTo.Features.UserHistory;
using GarvaTo.Features.Utilities;
using GarvaTo.Features.Utilities.Logging;
using GarvaTo.Features.Utilities.Timers;
using Nokia.Music.Private.Analytics;
using Nokia.Music.Private.Types.PrivatePartials;
using Nokia.Music.Types;
using Newtonsoft.Json;

namespace GarvaTo.Features.Analytics
{
    public sealed class AnalyticsEngine : InitialisableLockBase, IAnalyticsEngine
    {
        /// <summary>
        /// Upper bound for the offset of Track events in ValidateUserEvent; a missing, negative or
        /// larger offset is logged and replaced by 0, except on the two resume actions.
        /// </summary>
        private const double MaxTrackLength = 19620000;
        private readonly IAnalyticsBatcher _analyticsBatcher;
        private readonly IDeviceDetails _deviceDetails;
        private readonly IClientVersion _clientVersion;
        private readonly IClientSettings _clientSettings;
        private readonly IClock _clock;
        private readonly IAccount _account;
        private readonly IAnalyticsSettings _analyticsSettings;
        private readonly IAnalyticsProperties _analyticsProperties;
        private readonly IDispatcher _dispatcher;
        /// <summary>
        /// Read once from the client details in the constructor and stamped on every queued event.
        /// </summary>
        private readonly UserEventClientType _clientType;

        private readonly IErrorLogStore _logStore;

        private readonly IFtuModel _ftuModel;

        private readonly ICooldownTimer _cooldownTimer;
        /// <summary>
        /// Both spans are given to the cooldown timer's Set in the constructor; ExecuteLoop awaits
        /// that timer before each drain, so they bound how long events gather into one batch.
        /// </summary>
        private static TimeSpan _cooldownPeriod = TimeSpan.FromSeconds(2);
        private static TimeSpan _cooldownWaitPeriod = TimeSpan.FromSeconds(1);

        /// <summary>
        /// Set by StopEngine and cleared when ExecuteLoop starts; the loop checks it after each
        /// wake-up and breaks when it is true.
        /// </summary>
        private bool _stop = false;
        /// <summary>
        /// Shared by Process callers, ExecuteLoop and StopEngine; every read and change happens
        /// inside lock on this list, which also serves as the lock object.
        /// </summary>
        private List<UserEvent> _eventQueue = new List<UserEvent>();
        /// <summary>
        /// Starts unsignalled; Process and StopEngine set it to wake the loop, and the loop resets
        /// it after draining or when there is no token.
        /// </summary>
        private ManualResetEventSlim _resetEvent = new ManualResetEventSlim(false);
        /// <summary>
        /// Stays null until InitialiseCore has read it, so events queued before then carry a null
        /// AdId.
        /// </summary>
        private string _advertisingId;

        public AnalyticsEngine(IAnalyticsBatcher analyticsBatcher,
                               IDeviceDetails deviceDetails,
                               IClientVersion clientVersion,
                               IClientSettings clientSettings,
                               IClock clock,
                               IClientDetails clientDetails,
                               IAccount account,
                               IAnalyticsSettings analyticsSettings,
                               IDispatcher dispatcher,
                               IAnalyticsProperties analyticsProperties,
                               IFtuModel ftuModel,
                               IErrorLogStore logStore,
                               ICooldownTimer cooldownTimer) : base(dispatcher)
        {
            _analyticsBatcher = analyticsBatcher;
            _deviceDetails = deviceDetails;
            _clientVersion = clientVersion;
            _clientSettings = clientSettings;
            _clock = clock;
            _account = account;
            _analyticsSettings = analyticsSettings;
            _dispatcher = dispatcher;
            _analyticsProperties = analyticsProperties;
            _ftuModel = ftuModel;
            _logStore = logStore;
            _cooldownTimer = cooldownTimer;
            _clientType = clientDetails.ClientType;


            _cooldownTimer.Set(_cooldownPeriod, _cooldownWaitPeriod);
            // Each engine instance starts a new session id, which AddToQueue copies into every
            // event.
            analyticsProperties.GenerateNewSessionId();
        }

        protected override async Task<bool> InitialiseCore()
        {
            Logger.Info(this, "Starting AnalyticsEngine");

            _advertisingId = await _deviceDetails.GetAdvertisingId();

            // Not awaited, so InitialiseCore returns true while the loop keeps running on the
            // thread pool.
            Task.Run(() => ExecuteLoop());

            return true;
        }

        /// <summary>
        /// Queues analytics for sending in batch.
        /// </summary>
        /// <param name="analyticsRecord">The analytics record to queue.</param>
        public void Process(UserEvent analyticsRecord)
        {
            // The event is queued before the reset event is set, so the woken loop finds it in the
            // queue.
            AddToQueue(analyticsRecord);
            _cooldownTimer.Receive();
            _resetEvent.Set();
        }

        /// <summary>
        /// Queues analytics for sending in batch.
        /// </summary>
        /// <param name="analyticsRecords">The analytics records to queue.</param>
        public void Process(IEnumerable<UserEvent> analyticsRecords)
        {
            // Each record is validated and queued one by one, but the timer and reset event are
            // signalled once for the whole set.
            foreach (var analyticsRecord in analyticsRecords)
            {
                AddToQueue(analyticsRecord);
            }
            _cooldownTimer.Receive();
            _resetEvent.Set();
        }

        public async Task FlushAsync()
        {
            await _analyticsBatcher.FlushAsync();
        }

        internal void StopEngine()
        {
            // Setting the flag before the event makes the woken loop break instead of draining the
            // queue itself.
            _stop = true;
            _resetEvent.Set();

            // Flush so that we batch up the event for the next session
            UserEvent[] remainingEvents;
            lock (_eventQueue)
            {
                // Copy and clear happen under the same lock as the loop's drain, so no event is
                // handed to the batcher twice.
                remainingEvents = _eventQueue.ToArray();
                _eventQueue.Clear();
            }

            if (remainingEvents.Length > 0)
            {
                Logger.Debug(this, "Sending {0} events", remainingEvents.Length);

                // Push to background as we won't be around to finish if running directly
                _dispatcher.ToBackground(async () => await _analyticsBatcher.AddAsync(remainingEvents));
            }
        }

        private async Task ExecuteLoop()
        {
            _stop = false;
            do
            {
                // Blocks a thread-pool thread until Process or StopEngine sets the event.
                _resetEvent.Wait();

                if (_stop)
                {
                    Logger.Info(this, "Stopping ExecuteLoop()");
                    break;
                }

                // Without a token the event is reset and the queue is left intact; the next
                // Process call wakes the loop to try again.
                if (_account.Token == null)
                {
                    Logger.Warning(this, "Cannot process analytics queue as no token has been acquired");
                    _resetEvent.Reset();
                    continue;
                }

                // Awaited outside the lock, so events added during the wait are drained in this
                // same batch.
                await _cooldownTimer.Wait();

                var eventsToSend = new UserEvent[0];
                lock (_eventQueue)
                {
                    eventsToSend = _eventQueue.ToArray();
                    _eventQueue.Clear();
                    // Resetting inside the lock means a Process that adds after the drain sets the
                    // event again afterwards, so its event is not stranded until the next call.
                    _resetEvent.Reset();
                }

                // An extra wake-up can find the queue already drained, for example after an event
                // added just before the lock was taken; then nothing is sent.
                if (eventsToSend.Length > 0)
                {
                    Logger.Debug(this, "Sending {0} events", eventsToSend.Length);

                    // The loop does not wait for the batcher, so several batches can be in flight
                    // at once.
                    _dispatcher.ToBackground(async () => await _analyticsBatcher.AddAsync(eventsToSend));
                }
            } while (true);
        }

        private void AddToQueue(UserEvent analyticsRecord)
        {
            // Events that fail validation are dropped without being queued or logged here.
            if (ValidateUserEvent(analyticsRecord))
            {
                analyticsRecord.ClientVersion = _clientVersion.GetClientVersion();
                analyticsRecord.ClientType = _clientType;
                analyticsRecord.DeviceId = _deviceDetails.DeviceIdentifier;
                // Fields set by the caller for client, device, visibility and territory are
                // overwritten with the engine's current values.
                analyticsRecord.Visibility = _analyticsSettings.MusicAnalyticsEnabled ? UserEventVisibility.PrivateAndAggregate : UserEventVisibility.None;
                analyticsRecord.Territory = _clientSettings.CountryCode;

                // A timestamp the caller has set is kept; only the default DateTime.MinValue is
                // replaced with the current UTC time.
                if (analyticsRecord.DateTime == DateTime.MinValue)
                {
                    analyticsRecord.DateTime = _clock.GetCurrentDateTimeUtc();
                }

                // MonetizationFtu events skip the connection, carrier codes, variants and IMEI;
                // whatever values they already hold stay as they are.
                if (analyticsRecord.Action != UserEventAction.MonetizationFtu)
                {
                    analyticsRecord.Connection = _deviceDetails.NetworkConnectionType;
                    analyticsRecord.Mcc = _deviceDetails.Mcc;
                    analyticsRecord.Mnc = _deviceDetails.Mnc;
                    analyticsRecord.Variants = _ftuModel.VariantList;
                    analyticsRecord.Imei = _deviceDetails.HasImei ? _deviceDetails.Imei : null;
                }
                analyticsRecord.SessionId = _analyticsProperties.SessionId;
                analyticsRecord.DeviceModel = _deviceDetails.ModelName;
                analyticsRecord.Manufacturer = _deviceDetails.ManufacturerName;
                analyticsRecord.AdId = _advertisingId;

                if (_account.AccountState == AccountState.NotSignedIn)
                {
                    // We should never get anonymous events with priority set, so set them all to normal priority
                    analyticsRecord.Priority = EventPriority.Normal;
                }

                Logger.Debug(this, "analytics event: {0}", analyticsRecord.ToJToken().ToString(Formatting.None));

                lock (_eventQueue)
                {
                    // Duplicates are checked only against events still in the queue, with the
                    // field-by-field comparer. Once a batch has been drained, an identical event
                    // is queued again.
                    if (!_eventQueue.Contains(analyticsRecord, new UserEventEqualityComparer()))
                    {
                        _eventQueue.Add(analyticsRecord);
                    }
                    else
                    {
                        _logStore.LogInfoAsync(string.Format("Duplicate UserEvent: {0}", analyticsRecord.ToJToken().ToString(Formatting.None)), ErrorCategory.LogContent);
                    }
                }
            }
        }

        private bool ValidateUserEvent(UserEvent analyticsRecord)
        {
            // Example: a Track event with action Play and Offset -5 is logged, its offset becomes
            // 0, and validation goes on; the same offset on a resume action is left as it is.
            if (analyticsRecord.Target == UserEventTarget.Track
                && analyticsRecord.Action != UserEventAction.PlaySongResumeFullTrack
                && analyticsRecord.Action != UserEventAction.PlaySongResumePreview
                && (!analyticsRecord.Offset.HasValue || (analyticsRecord.Offset < 0) || (analyticsRecord.Offset > MaxTrackLength)))
            {
                _logStore.LogInfoAsync(string.Format("Event offset was incorrect - Orginal Offset {0}", analyticsRecord.Offset), ErrorCategory.LogContent);
                analyticsRecord.Offset = 0;
            }

            //Product need to check the track id while sending
            if (analyticsRecord.Target == UserEventTarget.Track
                && string.IsNullOrEmpty(analyticsRecord.Product.Id))
            {
                return false;
            }

            // Events raised while the connection type is unknown or the device id is empty are
            // rejected and lost.
            if (_deviceDetails.NetworkConnectionType == ConnectionType.Unknown)
            {
                return false;
            }

            if (string.IsNullOrEmpty(_deviceDetails.DeviceIdentifier))
            {
                return false;
            }

            return true;
        }
    }
}
