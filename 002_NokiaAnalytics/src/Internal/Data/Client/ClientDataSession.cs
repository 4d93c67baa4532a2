using System;
using System.Runtime.Serialization;
using Nokia.Analytics.Internal.Enums;


namespace Nokia.Analytics.Internal.Data.Client
{
    /// <summary>
    /// Session attribute data stored in the ClientData object.
    /// </summary>
    [DataContract]
    internal class ClientDataSession : Framework.DataSubordinate
    {
        /// <summary>
        /// Holds data that corresponds to tracking sessions that are either currently open or, if the app closed while a session was open, to any incomplete sessions.
        /// </summary>
        [DataContract]
        public class IncompleteSessionInfo : Framework.DataSubordinate
        {
            #region Fields
            private readonly ClientDataSession parent;

            private string incompleteSessionId;
            private JSONAnalyticsCommonFields incompleteSessionDetails;
            private System.Collections.Generic.List<JSONAnalyticsIdentifier> incompleteSessionIdentifiers;
            private bool isTrackable;
            private bool isTracedSession;
            #endregion // Fields

            #region Constructor
            /// <summary>
            /// Each snapshot starts empty and untrackable, so IsIncomplete stays false until a
            /// session begins and SeedIncompleteSessionDetails runs.
            /// </summary>
            public IncompleteSessionInfo(ClientDataSession parent)
                : base(parent.Controller)
            {
                this.parent = parent;

                this.incompleteSessionId = string.Empty;
                this.incompleteSessionDetails = new JSONAnalyticsCommonFields();
                this.incompleteSessionIdentifiers = new System.Collections.Generic.List<JSONAnalyticsIdentifier>();
                this.isTrackable = false;
                this.isTracedSession = false;
            }
            #endregion // Constructor

            #region Methods

            /// <summary>
            /// Clears every captured field. HandleSessionEnded calls this, so a session that closes
            /// normally leaves nothing to resume.
            /// </summary>
            public void Reset()
            {
                lock (this.ControllerLock)
                {
                    this.SessionId = string.Empty;
                    this.IncompleteSessionDetails = new JSONAnalyticsCommonFields();
                    this.IncompleteSessionIdentifiers = new System.Collections.Generic.List<JSONAnalyticsIdentifier>();
                    this.IsTraced = false;
                    this.IsTrackable = false;
                }
            }

            /// <summary>
            /// Copies the open session's id, tracing flag, common fields and identifiers. If the
            /// parent has no id, it clears the snapshot instead, so it never holds details without
            /// a session id.
            /// </summary>
            public void SeedIncompleteSessionDetails()
            {
                lock (this.ControllerLock)
                {
                    // Common fields should never be cleared, since they constantly maintain app and session state
                    // Identifiers should never be cleared, since they constantly maintain persistence state

                    // Block for session identification, for use later.
                    string sessionId = this.parent.Id;

                    if (!string.IsNullOrEmpty(sessionId))
                    {
                        // Only track incomplete session details if a session is currently open
                        this.SessionId = sessionId;
                        // The tracing flag is read from the parent's diagnostics before the parent
                        // copies its own tracing setting in HandleSessionBeginning. If that order
                        // changes, this value changes with it.
                        this.IsTraced = this.parent.Diagnostics.TracingEnabled;

                        // New objects are built from the envelope's data, so later edits to the
                        // live envelope do not reach the saved snapshot until one of the Update
                        // methods runs again.
                        this.IncompleteSessionDetails = new JSONAnalyticsCommonFields(this.parent.clientData.EventContainer.Json.Envelope.CommonFields);

                        // Capture a full copy of all the identifiers in the current event
                        this.IncompleteSessionIdentifiers = new System.Collections.Generic.List<JSONAnalyticsIdentifier>(this.parent.clientData.EventContainer.Json.Envelope.Identifiers);

                        // Mark our data as trackable based on privacy consent status
                        this.IsTrackable = (this.parent.clientData.LoggingRules.CurrentConsent == AnalyticsConsentStatus.OptedIn);
                    }
                    else
                    {
                        // Since no session is currently open, zero out the data that holds partial session details
                        this.SessionId = String.Empty;
                        this.IncompleteSessionDetails = new JSONAnalyticsCommonFields();
                        this.IncompleteSessionIdentifiers = new System.Collections.Generic.List<JSONAnalyticsIdentifier>();
                        this.IsTraced = false;
                        this.IsTrackable = false;
                    }
                }
            }

            /// <summary>
            /// Only the common fields are refreshed. The session id, tracing flag and trackable
            /// flag keep the values captured when the session began.
            /// </summary>
            public void UpdateIncompleteSessionCommonFields()
            {
                // This is intended to be called when incomplete session tracking is already active (i.e. a session is open),
                // so that the persisted session information stays in sync with the most recent common fields data.

                // Common fields should never be cleared, since they constantly maintain app and session state
                lock (this.ControllerLock)
                {
                    this.IncompleteSessionDetails = new JSONAnalyticsCommonFields(this.parent.clientData.EventContainer.Json.Envelope.CommonFields);
                }
            }

            /// <summary>
            /// The identifier list is rebuilt from the envelope on every call, so a caller holding
            /// the old list does not see the change.
            /// </summary>
            public void UpdateIncompleteSessionIdentifiers()
            {
                // This is intended to be called when incomplete session tracking is already active (i.e. a session is open),
                // so that the persisted session information stays in sync with the most recent identifiers data.

                // Identifiers should never be cleared, since they constantly maintain persistence state
                lock (this.ControllerLock)
                {
                    this.IncompleteSessionIdentifiers = new System.Collections.Generic.List<JSONAnalyticsIdentifier>(this.parent.clientData.EventContainer.Json.Envelope.Identifiers);
                }
            }
            #endregion // Methods

            #region Events
            public void HandleSessionBeginning(AnalyticsEventData startEvent)
            {
                // Establish the fields that will be involved in incomplete session tracking
                this.SeedIncompleteSessionDetails();
            }

            /// <summary>
            /// Nothing happens here. The snapshot stays in place until HandleSessionEnded, so a
            /// session that stops partway through ending can still be resumed.
            /// </summary>
            public void HandleSessionEnding(AnalyticsEventData stopEvent)
            {
            }

            public void HandleSessionEnded()
            {
                this.Reset();
            }

            public void HandleAppDeactivated(AnalyticsEventData eventData)
            {

            }

            public void HandleAppActivated(AnalyticsEventData eventData)
            {

            }
            #endregion // Events

            #region Properties
            /// <summary>
            /// IsTrackable gates SessionId. While it is false, SessionId reads as empty and
            /// IsIncomplete reads as false, even if an id was stored.
            /// </summary>
            [DataMember]
            public bool IsTrackable
            {
                get
                {
                    bool retVal;

                    lock (this.ControllerLock)
                    {
                        retVal = this.isTrackable;
                    }

                    return retVal;
                }

                set
                {
                    lock (this.ControllerLock)
                    {
                        this.isTrackable = value;
                    }
                }
            }

            [IgnoreDataMember]
            public bool IsIncomplete
            {
                get
                {
                    // This depends on SessionId, which returns empty when the snapshot is not
                    // trackable. An opted-out session therefore never counts as incomplete.
                    return !string.IsNullOrEmpty(this.SessionId);
                }
            }

            [DataMember]
            public string SessionId
            {
                get
                {
                    string retVal;

                    lock (this.ControllerLock)
                    {
                        retVal = string.Empty;

                        // The stored id is kept as it is. Setting IsTrackable back to true makes
                        // it visible again without setting the id once more.
                        if (this.IsTrackable)
                        {
                            retVal = this.incompleteSessionId;
                        }
                    }

                    return retVal;
                }

                set
                {
                    lock (this.ControllerLock)
                    {
                        this.incompleteSessionId = value;
                    }
                }
            }

            [DataMember]
            public JSONAnalyticsCommonFields IncompleteSessionDetails
            {
                get
                {
                    JSONAnalyticsCommonFields retVal;

                    lock (this.ControllerLock)
                    {
                        retVal = this.incompleteSessionDetails;
                    }

                    return retVal;
                }

                set
                {
                    lock (this.ControllerLock)
                    {
                        this.incompleteSessionDetails = value;
                    }
                }
            }

            [DataMember]
            public System.Collections.Generic.List<JSONAnalyticsIdentifier> IncompleteSessionIdentifiers
            {
                get
                {
                    System.Collections.Generic.List<JSONAnalyticsIdentifier> retVal;

                    lock (this.ControllerLock)
                    {
                        retVal = this.incompleteSessionIdentifiers;
                    }

                    return retVal;
                }

                set
                {
                    lock (this.ControllerLock)
                    {
                        this.incompleteSessionIdentifiers = value;
                    }
                }
            }

            [DataMember]
            public bool IsTraced
            {
                get 
                {
                    bool retVal;

                    lock (this.ControllerLock)
                    {
                        retVal = this.isTracedSession;
                    }

                    return retVal;
                }

                set 
                {
                    lock (this.ControllerLock)
                    {
                        this.isTracedSession = value;
                    }
                }
            }
            #endregion // Properties
        }

        /// <summary>
        /// Holds data that corresponds to calculating the length of a session
        /// </summary>
        [DataContract]
        public class SessionTimingInfo : Framework.DataSubordinate
        {
            #region Constants
            // Used to indicate that the session duration has not yet been defined
            private const long SESSION_DURATION_UNDEFINED = 0L;
            #endregion // Constants

            #region Fields
            private readonly ClientDataSession parent;
            private int sessionDurationInSeconds;
            private DateTime? lastSessionStartTimestamp;
            private bool isTrackable;
            #endregion // Fields

            #region Constructor
            public SessionTimingInfo(ClientDataSession parent)
                : base(parent.Controller)
            {
                this.parent = parent;
                // Starts as trackable. HandleSessionBeginning replaces this value with the current
                // consent on every session start.
                this.isTrackable = true;
            }
            #endregion // Constructor

            #region Methods
            private void Reset()
            {
                lock (this.ControllerLock)
                {
                    this.ClearDuration();
                    this.ClearSessionStartTime();
                }
            }

            /// <summary>
            /// A negative duration is never written to the event. Zero is still written.
            /// </summary>
            public static void AugmentWithSessionDuration(AnalyticsEventData eventData, int durationInSeconds)
            {
                if (durationInSeconds >= 0)
                {
                    eventData["aac.session.duration", CustomParameterType.Internal] = durationInSeconds;
                }
            }
            #endregion // Methods

            #region Events
            public void HandleSessionBeginning(AnalyticsEventData eventData)
            {
                lock (this.ControllerLock)
                {
                    // Consent is read once per session. While it is not opted in, every handler
                    // below calls Reset, so duration stays at 0 and no start time is held.
                    this.isTrackable = (this.parent.clientData.LoggingRules.CurrentConsent == AnalyticsConsentStatus.OptedIn);

                    // Session Duration event data
                    // Set the start time of the session.
                    // A Session Start event resets it so that we don't get confused if time moves backwards (e.g. daylight saving, or clock wrap)
                    if (this.isTrackable)
                    {
                        // Each start sets a fresh timestamp, so a clock change before this point
                        // cannot affect the measured duration.
                        this.ResetSessionStartTime(eventData.Timestamp);
                    }
                    else
                    {
                        this.Reset();
                    }
                }
            }

            public void HandleSessionEnding(AnalyticsEventData eventData)
            {
                lock (this.ControllerLock)
                {
                    // The stored duration is written into the end event here and cleared only
                    // later, in HandleSessionEnded. Clearing it earlier would send 0.
                    if (this.isTrackable)
                    {
                        // Determine the session duration in seconds.
                        this.UpdateDuration(eventData.Timestamp);

                        // Time to make sure that the Session End event has an inserted duration.
                        int sessionDuration = this.SessionDurationInSeconds;

                        SessionTimingInfo.AugmentWithSessionDuration(eventData, sessionDuration);
                    }
                    else
                    {
                        this.Reset();
                    }
                }
            }

            public void HandleSessionEnded()
            {
                lock (this.ControllerLock)
                {
                    this.ClearDuration();
                }
            }

            /// <summary>
            /// Adds the time since the last start, then drops the start time. A second deactivate
            /// with no activate in between adds nothing, which stops the same time being counted
            /// twice.
            /// </summary>
            public void HandleAppDeactivated(AnalyticsEventData eventData)
            {
                lock (this.ControllerLock)
                {
                    if (this.isTrackable)
                    {
                        this.UpdateDuration(eventData.Timestamp);
                        this.ClearSessionStartTime();
                    }
                    else
                    {
                        this.Reset();
                    }

                }
            }

            /// <summary>
            /// Starts timing again on resume. The time spent in the background is not counted
            /// because the start time was cleared on deactivate. For example, 30s in the
            /// foreground, then 5 minutes in the background, then 20s in the foreground gives 50.
            /// </summary>
            public void HandleAppActivated(AnalyticsEventData eventData)
            {
                lock (this.ControllerLock)
                {
                    if (this.isTrackable)
                    {
                        // Set the start time of the session
                        this.ResetSessionStartTime(eventData.Timestamp);
                    }
                    else
                    {
                        this.Reset();
                    }
                }
            }
            #endregion // Events

            #region Properties
            [IgnoreDataMember]
            public int SessionDurationInSeconds
            {
                get
                {
                    int retVal;

                    lock (this.ControllerLock)
                    {
                        retVal = 0;

                        if (this.isTrackable)
                        {
                            retVal = this.sessionDurationInSeconds;
                        }
                    }

                    return retVal;
                }

                // While not trackable, any value set here is stored as 0.
                set
                {
                    lock (this.ControllerLock)
                    {
                        if (this.isTrackable)
                        {
                            this.sessionDurationInSeconds = value;
                        }
                        else
                        {
                            this.sessionDurationInSeconds = 0;
                        }
                    }
                }
            }

            /// <summary>
            /// Tracks whether the last session start timestamp has been populated
            /// </summary>
            [IgnoreDataMember]
            private bool IsLastSessionStartTimestampInitialized
            {
                get
                {
                    // The same check appears twice. This is equivalent to a single HasValue test.
                    return this.lastSessionStartTimestamp.HasValue &&
                                 this.lastSessionStartTimestamp.HasValue;
                }
            }
            #endregion // Properties

            #region Functions
            /// <summary>
            /// Clears the state tracking the last time the session started
            /// </summary>
            private void ClearSessionStartTime()
            {
                this.lastSessionStartTimestamp = null;
            }

            /// <summary>
            /// Resets the state tracking the last time the session started
            /// </summary>
            private void ResetSessionStartTime(DateTime timestamp)
            {
                this.lastSessionStartTimestamp = timestamp;
            }

            /// <summary>
            /// Calculates and updates the additional number of seconds for this session
            ///
            /// Note that we don't need to calculate down to the ms level for something that can realistically only be tracked in seconds.
            /// </summary>
            private void UpdateDuration(DateTime timestamp)
            {
                lock (this.ControllerLock)
                {
                    if (this.IsLastSessionStartTimestampInitialized)
                    {
                        var timeDelta = timestamp - this.lastSessionStartTimestamp.Value;

                        var duration = Convert.ToInt32(timeDelta.TotalSeconds);

                        this.SessionDurationInSeconds += duration;
                    }
                }
            }

            private void ClearDuration()
            {
                this.SessionDurationInSeconds = 0;
            }
            #endregion // Functions
        }

        public enum SessionState
        {
            Inactive,
            Active
        }

        #region Constructor
        public ClientDataSession(ClientData controller)
            : base(controller)
        {
            this.clientData = controller;
            this.timingInfo = new SessionTimingInfo(this);
            this.incompleteInfo = new IncompleteSessionInfo(this);
        }
        #endregion // Constructor

        #region Methods
        /// <summary>
        /// Dropping this reference stops the start event from being saved with the session data.
        /// </summary>
        public void RemoveStartSessionEvent()
        {
            lock (this.ControllerLock)
            {
                this.startSessionEvent = null;
            }
        }

        /// <summary>
        /// Hands the captured start event to the caller and moves responsibility for saving it to
        /// the incomplete-session snapshot. Save runs immediately so the state on disk matches the
        /// event container. If no start event was captured, it returns null and saves nothing.
        /// </summary>
        public JSONAnalyticsEvent ExtractStartSessionEventAndBeginIncompleteSessionTracking()
        {
            JSONAnalyticsEvent retVal;

            lock (this.ControllerLock)
            {
                retVal = this.StartSessionEvent;

                if (retVal != null)
                {
                    // this StartSessionEvent will get consumed by the ClientDataEventContainer, which will mean that our event will no longer save itself correctly.
                    // Therefore, we need to tell our session info (which is the current owner of this event) that we are now responsible for saving the event.

                    // When beginning incomplete session tracking, ensure the tombstone file
                    // on disk reflects this exact state, so that it stays in sync with the ClientDataEventContainer sequence number!
                    this.IncompleteInfo.IsTrackable = true;
                    this.RemoveStartSessionEvent();
                    this.clientData.Save();
                }
            }

            return retVal;
        }

        /// <summary>
        /// Only SessionStart events are kept, and a copy is stored rather than the caller's object.
        /// Any other event type is ignored.
        /// </summary>
        public void CaptureStartSessionEvent(JSONAnalyticsEvent eventObject)
        {
            if ((InternalEventType)eventObject.EventType == InternalEventType.SessionStartEvent)
            {
                lock (this.ControllerLock)
                {
                    this.startSessionEvent = new JSONAnalyticsEvent(eventObject);
                }
            }
        }

        /// <summary>
        /// Restores the session state from saved values. The duration is set through TimingInfo, so
        /// it is stored as 0 if that object is currently not trackable.
        /// </summary>
        public void ResumeTombstonedSession(
            string sessionId, 
            int sessionDurationInSeconds, 
            SessionState state, 
            JSONAnalyticsEvent startEvent, 
            bool isCapped)
        {
            lock (this.ControllerLock)
            {
                this.Id = sessionId;
                this.State = state;
                this.IsCapped = isCapped;
                this.StartSessionEvent = startEvent;
                this.TimingInfo.SessionDurationInSeconds = sessionDurationInSeconds;
            }
        }
        #endregion // Methods

        #region Events
        public void HandleSessionBeginning(AnalyticsEventData eventData)
        {
            var newSessionId = string.Empty;

            lock (this.ControllerLock)
            {
                // The new id is a 32-character hex string: the GUID with its dashes removed.
                newSessionId = Guid.NewGuid().ToString().Replace("-", string.Empty);
                this.Id = newSessionId;

                // A pending opt-in from the previous session applies its identifiers and renames
                // this start event as the opt-in event. The flag is cleared so this happens only
                // once.
                if (this.HasOptedInDuringActiveSession)
                {
                    this.clientData.EventContainer.ApplyIdentifiers();
                    this.HasOptedInDuringActiveSession = false;
                    eventData.EventName = "aac.privacy.consent.optIn";
                }

                // Capping is decided again on every session start, so one session being capped
                // does not decide the next.
                this.UpdateCappingStatus();

                // Pass this through to each of the session info objects.
                this.IncompleteInfo.HandleSessionBeginning(eventData);
                // Timing runs after the incomplete-session snapshot. The snapshot reads the
                // parent's Id, which must already be set above.
                this.TimingInfo.HandleSessionBeginning(eventData);

                // We officially mark ourselves as in a session AFTER passing the session event to all the session info objects
                this.State = SessionState.Active;

                // Now to determine if this new session has tracing enabled
                this.Diagnostics.TracingEnabled = this.clientData.Session.Diagnostics.TracingEnabled;
            }

            // The process-wide app info is updated outside the lock, and only for the base SDK
            // (application) client type.
            if (this.clientData.Info.ClientType == ClientType.Application)
            {
                // Force a reread of the static ClientData AppSessionIdWhenClientDataCreated property, and for all observers
                // of the AppSessionId data to update, since it has now changed.
                DataManager.ProcessGlobalData.AppInfo.HandleParentAppSessionIdChanged(newSessionId);
            }
        }

        public void HandleSessionEnding(AnalyticsEventData eventData)
        {
            lock (this.ControllerLock)
            {
                // To remove some timing inaccuracies from what happens before this moment, add it early for other session info subordinates.
                // Pass it through to each of the session info objects.
                this.IncompleteInfo.HandleSessionEnding(eventData);
                // Timing writes the duration into the end event here, before the session is marked
                // ended.
                this.TimingInfo.HandleSessionEnding(eventData);
            }
        }

        public void HandleSessionEnded()
        {
            lock (this.ControllerLock)
            {
                // Marking our session as no longer active.
                this.Id = null;
                this.State = SessionState.Inactive;

                this.Diagnostics.TracingEnabled = false;

                // Pass this through to each of the session info objects.
                this.IncompleteInfo.HandleSessionEnded();
                this.TimingInfo.HandleSessionEnded();
            }

            if (this.clientData.Info.ClientType == ClientType.Application)
            {
                // Force a reread of the static ClientData AppSessionIdWhenClientDataCreated property, and for all observers
                // of the AppSessionId data to update, since it has now changed.
                DataManager.ProcessGlobalData.AppInfo.HandleParentAppSessionIdChanged(string.Empty);
            }
        }

        /// <summary>
        /// Deactivate and activate notify the two objects in opposite orders. Both
        /// incomplete-session handlers are empty, so the order has no effect at present.
        /// </summary>
        public void HandleAppDeactivated(AnalyticsEventData eventData)
        {
            // Pass this through to each of the session info objects.
            this.TimingInfo.HandleAppDeactivated(eventData);
            this.IncompleteInfo.HandleAppDeactivated(eventData);
        }

        public void HandleAppActivated(AnalyticsEventData eventData)
        {
            // Pass this through to each of the session info objects.
            this.IncompleteInfo.HandleAppActivated(eventData);
            this.TimingInfo.HandleAppActivated(eventData);
        }

        #endregion // Events

        #region Properties
        [IgnoreDataMember]
        public string Id
        {
            get
            {
                string retVal;

                lock (this.ControllerLock)
                {
                    retVal = this.id;
                }

                return retVal;
            }

            private set
            {
                lock (this.ControllerLock)
                {
                    this.id = value;
                }
            }
        }

        [IgnoreDataMember]
        public bool IsCapped
        {
            get 
            {
                bool retVal;

                lock (this.ControllerLock)
                {
                    retVal  = this.isSessionCapped;
                }

                return retVal; 
            }
            private set 
            {
                lock (this.ControllerLock)
                {
                    this.isSessionCapped = value;
                }
            }
        }

        [DataMember]
        public bool HasOptedInDuringActiveSession
        {
            get
            {
                bool retVal;

                lock (this.ControllerLock)
                {
                    retVal = this.isOptInFromRunningSession;
                }

                return retVal;
            }
            set
            {
                lock (this.ControllerLock)
                {
                    this.isOptInFromRunningSession = value;
                }
            }
        }

        [DataMember]
        public JSONAnalyticsEvent StartSessionEvent
        {
            get
            {
                JSONAnalyticsEvent retVal;

                lock (this.ControllerLock)
                {
                    retVal = this.startSessionEvent;
                }

                return retVal;
            }

            set
            {
                lock (this.ControllerLock)
                {
                    this.startSessionEvent = value;
                }
            }
        }

        [IgnoreDataMember]
        public SessionState State
        {
            get
            {
                SessionState retVal;

                lock (this.ControllerLock)
                {
                    retVal = this.sessionState;
                }

                return retVal;
            }

            private set
            {
                lock (this.ControllerLock)
                {
                    // The state is only assigned when it actually changes.
                    if (this.sessionState != value)
                    {
                        this.sessionState = value;
                    }
                }
            }
        }

        [DataMember]
        public IncompleteSessionInfo IncompleteInfo
        {
            get
            {
                IncompleteSessionInfo retVal;

                lock (this.ControllerLock)
                {
                    retVal = this.incompleteInfo;
                }

                return retVal;
            }

            set
            {
                lock (this.ControllerLock)
                {
                    this.incompleteInfo = value;
                }
            }
        }

        [DataMember]
        public SessionTimingInfo TimingInfo
        {
            get
            {
                SessionTimingInfo retVal;

                lock (this.ControllerLock)
                {
                    retVal = this.timingInfo;
                }

                return retVal;
            }

            set
            {
                lock (this.ControllerLock)
                {
                    this.timingInfo = value;
                }
            }
        }

        [IgnoreDataMember]
        public AnalyticsStartData.AnalyticsDiagnostics Diagnostics
        {
            get
            {
                AnalyticsStartData.AnalyticsDiagnostics retVal;

                lock (this.ControllerLock)
                {
                    retVal = this.diagnostics;
                }

                return retVal;
            }

            private set
            {
                lock (this.ControllerLock)
                {
                    this.diagnostics = value;
                }
            }
        }

        #endregion // Properties

        #region Functions
        /// <summary>
        /// With capping enabled and a setting of N, Next(1, N+1) draws from 1 to N, and only a draw
        /// of 1 leaves the session uncapped. For example, N=4 caps 3 sessions out of 4. Any failure
        /// reading the config leaves the session uncapped.
        /// </summary>
        private void UpdateCappingStatus()
        {
            lock (this.ControllerLock)
            {
                var tempIsCapped = false;
                var wasCapped = this.IsCapped;
                var isFrequencyCappingEnabled = false;

                try
                {
                    isFrequencyCappingEnabled = this.clientData.OverTheAirConfig.IsFrequencyCappingEnabled;

                    if (isFrequencyCappingEnabled)
                    {
                        tempIsCapped = this.frequencyCappingRandomizer.Next(1, (this.clientData.OverTheAirConfig.FrequencyCapping) + 1) != 1;
                    }
                }
                catch (Exception)
                {
                    tempIsCapped = false;
                }

                // Saves only when the capped status changes, so repeated session starts with the
                // same result do not write to disk.
                if (wasCapped != tempIsCapped)
                {
                    this.IsCapped = tempIsCapped;
                    this.clientData.Save();
                }
            }
        }
        #endregion // Functions

        #region Data Members
        private readonly ClientData clientData;

        // Session attributes
        private SessionTimingInfo timingInfo;
        private IncompleteSessionInfo incompleteInfo;

        private string id;
        private bool isSessionCapped;
        private bool isOptInFromRunningSession;
        private JSONAnalyticsEvent startSessionEvent;
        private SessionState sessionState;

        // Information that helps with session control
        private readonly Random frequencyCappingRandomizer = new Random();

        private AnalyticsStartData.AnalyticsDiagnostics diagnostics = new AnalyticsStartData.AnalyticsDiagnostics();
        #endregion // Data Members
    }
}
