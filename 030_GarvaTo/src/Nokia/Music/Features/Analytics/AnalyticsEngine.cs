/*
 * Stamps incoming user events with client, device, network, session and territory details, queues
 * them, and hands them to a batcher in groups. Process adds events to a shared list under a lock
 * and sets a reset event. A background loop started by InitialiseCore waits for that signal and
 * skips sending while no account is signed in. Once two seconds pass with no new event, it takes a
 * snapshot of the queue, clears it and passes the snapshot to the batcher on a dispatcher
 * background task. Process writes the last-event timestamp and the loop reads it, and FlushAsync
 * passes straight through to the batcher.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Nokia.Music.Features.Utilities;
using Nokia.Music.Private.Analytics;
using Nokia.Music.Features.ClientSpecific;
using Nokia.Music.Types;
using System.Threading;
using Nokia.Music.Features.Utilities.Logging;
using Nokia.Music.Features.Account;
using Nokia.Music.Features.Environment;
using Nokia.Music.Features.UserHistory;

namespace Nokia.Music.Features.Analytics
{
    public sealed class AnalyticsEngine : InitialisableLockBase, IAnalyticsEngine
    {
        private readonly IAnalyticsBatcher _analyticsBatcher;
        private readonly IDeviceDetails _deviceDetails;
        private readonly IClientVersion  _clientVersion;
        private readonly IClientSettings _clientSettings;
        private readonly IClock _clock;
        private readonly IAccount _account;
        private readonly IAnalyticsSettings _analyticsSettings;
        private readonly IDispatcher _dispatcher;
        private readonly IAnalyticsProperties _analyticsProperties;
        private readonly UserEventClientType _clientType;
        private IFtuModel _ftuModel;
        /// <summary>
        /// Set by Process when events arrive; the loop blocks on it and resets it after draining
        /// the queue or when no user is signed in.
        /// </summary>
        private ManualResetEventSlim _resetEvent = new ManualResetEventSlim(false);
        /// <summary>
        /// Shared by Process callers and the loop; every access locks on this list.
        /// </summary>
        private List<UserEvent> _eventQueue = new List<UserEvent>();
        public UserEventClientType ClientType
        {
            get { return this._clientType; }
        }
        /// <summary>
        /// The loop sends only after this much quiet time, rechecking every cooldownWaitPeriod. For
        /// example, with the last event at t=0 and the loop waking at t=0.1, it checks at about
        /// t=1.1 (under 2s) and t=2.1, then sends.
        /// </summary>
        private static TimeSpan cooldownPeriod = TimeSpan.FromSeconds(2);
        private static TimeSpan cooldownWaitPeriod = TimeSpan.FromSeconds(1);
        private DateTime _lastEventReceived;

        public AnalyticsEngine(IAnalyticsBatcher analyticsBatcher,
                               IDeviceDetails deviceDetails,
                               IClientVersion clientVersion, 
                               IClientSettings clientSettings,
                               IClock clock, 
                               UserEventClientType clientType, 
                               IAccount account, 
                               IAnalyticsSettings analyticsSettings,
                               IDispatcher dispatcher, 
                               IAnalyticsProperties analyticsProperties,
                               IFtuModel ftuModel) : base(dispatcher)
        {
            this._analyticsBatcher   = analyticsBatcher;
            this._deviceDetails      = deviceDetails;
            this._clientVersion      = clientVersion;
            this._clientSettings     = clientSettings;
            this._clock              = clock;
            this._clientType         = clientType;
            this._account            = account;
            this._analyticsSettings  = analyticsSettings;
            this._dispatcher         = dispatcher;
            this._analyticsProperties = analyticsProperties;
            this._ftuModel = ftuModel;
            // One session id per engine instance; AddToQueue copies it onto each event.
            analyticsProperties.GenerateNewSessionId();
        }

        protected async override Task<bool> InitialiseCore()
        {
            Logger.Info(this, "Starting AnalyticsEngine");

            // The loop is not awaited, so initialisation reports success at once while the loop
            // keeps running.
            Task.Run(() => ExecuteLoop());

            return await Task.FromResult(true);
        }

        public void Process(UserEvent analyticsRecord)
        {
            // The event is queued before the timestamp and signal are set, so the woken loop finds
            // it.
            this.AddToQueue(analyticsRecord);
            this._lastEventReceived = DateTime.UtcNow;
            this._resetEvent.Set();
        }

        public void Process(IEnumerable<UserEvent> analyticsRecords)
        {
            // The timestamp and signal are set once after the whole sequence; an empty sequence
            // still wakes the loop, which then may find nothing to send.
            foreach(var analyticsRecord in analyticsRecords)
            {
                this.AddToQueue(analyticsRecord);
            }

            this._lastEventReceived = DateTime.UtcNow;
            this._resetEvent.Set();
        }

        public async Task FlushAsync()
        {
            await this._analyticsBatcher.FlushAsync();
        }

        private async Task ExecuteLoop()
        {
            while (true)
            {
                // A fresh object each iteration, so the background lambda below captures only this
                // pass's array and later passes cannot change it.
                var state = new
                {
                    eventsToSend = new UserEvent[0]
                };

                // Only start analytics batching once we are sure a user is signed in
                this._resetEvent.Wait();

                // Resetting leaves queued events in place; they go out after a later Process call
                // sets the signal while an account is signed in.
                if (this._account.AccountState == AccountState.None)
                {
                    Logger.Warning(this, "Cannot process analytics queue as user is not signed in");
                    this._resetEvent.Reset();

                    // Wait and try again
                    continue;
                }
                
                var timeSinceLastEvent = DateTime.UtcNow - this._lastEventReceived;

                // Each new event restarts the quiet period, so events arriving less than two
                // seconds apart keep postponing the send.
                while (timeSinceLastEvent < AnalyticsEngine.cooldownPeriod)
                {
                    await Task.Delay(AnalyticsEngine.cooldownWaitPeriod);
                    timeSinceLastEvent = DateTime.UtcNow - this._lastEventReceived;
                }

                Logger.Debug(this, "Last event received at {0:o} ({1:0.##}s ago)", this._lastEventReceived, timeSinceLastEvent.TotalSeconds);

                // Copy, clear and reset happen together under the lock, so an event added
                // afterwards sets the signal again and is sent on the next pass.
                lock (this._eventQueue)
                {
                    state = new
                    {
                        eventsToSend = this._eventQueue.ToArray()
                    };

                    this._eventQueue.Clear();
                    this._resetEvent.Reset();
                }

                if (state.eventsToSend.Length > 0)
                {
                    Logger.Debug(this, "Sending {0} events", state.eventsToSend.Length);

                    // The send is handed to the dispatcher without awaiting, so the loop goes
                    // straight back to waiting.
                    this._dispatcher.ToBackground(
                        async () =>
                        {
                            await this._analyticsBatcher.AddAsync(state.eventsToSend);
                        });
                }
            }
        }
        
        private void AddToQueue(UserEvent analyticsRecord)
        {
            analyticsRecord.ClientVersion   = this._clientVersion.GetClientVersion();
            analyticsRecord.ClientType      = this._clientType;
            analyticsRecord.DeviceId        = this._deviceDetails.DeviceIdentifier;
            // Public only when music analytics is enabled in settings, otherwise Anonymous.
            analyticsRecord.Visibility      = this._analyticsSettings.MusicAnalyticsEnabled ? UserEventVisibility.Public : UserEventVisibility.Anonymous;
            analyticsRecord.Imei            = this._deviceDetails.HasImei ? this._deviceDetails.Imei : null;
            analyticsRecord.Territory       = this._clientSettings.CountryCode;

            // A time set by the caller is kept; only an unset DateTime gets the clock's current
            // UTC time.
            if (analyticsRecord.DateTime == default(DateTime))
            {
                analyticsRecord.DateTime = this._clock.GetCurrentDateTimeUtc();
            }

            analyticsRecord.Connection      = this._deviceDetails.NetworkConnectionType;
            analyticsRecord.Mcc             = this._deviceDetails.Mcc;
            analyticsRecord.Mnc             = this._deviceDetails.Mnc;
            analyticsRecord.SessionId       = this._analyticsProperties.SessionId;
            analyticsRecord.DeviceModel     = this._deviceDetails.ModelName;
            analyticsRecord.Manufacturer    = _deviceDetails.ManufacturerName;
            analyticsRecord.Variants        = this._ftuModel.VariantList;

            lock (this._eventQueue)
            {
                this._eventQueue.Add(analyticsRecord);
            }
        }
    }
}
