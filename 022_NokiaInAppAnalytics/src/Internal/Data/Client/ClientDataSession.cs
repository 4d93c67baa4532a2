/*
 * Tracks one client's analytics session: its id, lifecycle state, frequency-capping decision,
 * pending session-start event, foreground duration, and the data needed to report a session that
 * never ended cleanly. Lifecycle handlers run in order (beginning, ending, ended, plus
 * deactivate/activate pairs between them). Each one forwards to the nested IncompleteSessionInfo
 * and SessionTimingInfo, which share the owning controller's lock through DataSubordinate. An
 * opt-in that arrives while a session runs is deferred through ActiveWithUnappliedOptIn and
 * applied when the next session begins. Every property takes ControllerLock, and because C# locks
 * are re-entrant, nested property calls inside locked methods do not deadlock.
 */
using System;
using System.Runtime.Serialization;
using Nokia.InAppAnalytics.Internal.Data.Framework;
using Nokia.InAppAnalytics.Internal.Enums;
using Nokia.InAppAnalytics.Internal.Logging;

// ReSharper disable InconsistentlySynchronizedField
namespace Nokia.InAppAnalytics.Internal.Data.Client
{
	[DataContract]
	internal class ClientDataSession : DataSubordinate
	{
		#region Data Members & Member Access

		/// <summary>
		/// The owning controller, used to save state, reach the event container, read over-the-air
		/// configuration and check the client type.
		/// </summary>
		private readonly ClientData clientData;
		private ClientDataSession.SessionTimingInfo timingInfo;
		private ClientDataSession.IncompleteSessionInfo incompleteInfo;
		private string id;
		private bool isSessionCapped;
		/// <summary>
		/// Raised whenever State becomes ActiveWithUnappliedOptIn and cleared in
		/// HandleSessionBeginning, so an opt-in seen mid-session survives later state changes until
		/// the next session starts.
		/// </summary>
		private bool isOptInFromRunningSession;
		private JSONAnalyticsEvent startSessionEvent;
		private ClientDataSession.SessionState sessionState;
		/// <summary>
		/// Id and state saved by TemporarilySwitchSessionState for RestoreOriginalSessionState; a
		/// second switch before restoring overwrites them, because each is a single field.
		/// </summary>
		private ClientDataSession.SessionState temporarySessionState;
		/// <summary>
		/// One generator per session object, drawn from once per session beginning by
		/// UpdateCappingStatus.
		/// </summary>
		private System.Random frequencyCappingRandomizer = new System.Random();
		private AnalyticsStartData.AnalyticsDiagnostics diagnostics = new AnalyticsStartData.AnalyticsDiagnostics();
		private string temporarySessionId = string.Empty;

		[IgnoreDataMember]
		public string Id
		{
			get
			{
				lock (this.ControllerLock)
				{
					return this.id;
				}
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
				lock (this.ControllerLock)
				{
					return this.isSessionCapped;
				}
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
				lock (this.ControllerLock)
				{
					return this.isOptInFromRunningSession;
				}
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
				lock (this.ControllerLock)
				{
					return this.startSessionEvent;
				}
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
		public ClientDataSession.SessionState State
		{
			get
			{
				lock (this.ControllerLock)
				{
					return this.sessionState;
				}
			}
			private set
			{
				lock (this.ControllerLock)
				{
					// Assigning the current value does nothing. Entering ActiveWithUnappliedOptIn
					// raises the opt-in flag, while moving to Active or Inactive leaves the flag
					// as it was.
					if (this.sessionState != value)
					{
						this.sessionState = value;
						switch (this.State)
						{
							case SessionState.Inactive:
							case SessionState.Active:
								break;
							case SessionState.ActiveWithUnappliedOptIn:
								this.isOptInFromRunningSession = true;
								break;
						}
					}
				}
			}
		}

		[DataMember]
		public ClientDataSession.IncompleteSessionInfo IncompleteInfo
		{
			get
			{
				lock (this.ControllerLock)
				{
					return this.incompleteInfo;
				}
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
		public ClientDataSession.SessionTimingInfo TimingInfo
		{
			get
			{
				lock (this.ControllerLock)
				{
					return this.timingInfo;
				}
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
				lock (this.ControllerLock)
				{
					return this.diagnostics;
				}
			}
			private set
			{
				lock (this.ControllerLock)
				{
					this.diagnostics = value;
				}
			}
		}


		#endregion

		#region Constructor

		/// <summary>
		/// The nested timing and incomplete-session helpers are created with this object as parent,
		/// so they use the same controller and lock.
		/// </summary>
		public ClientDataSession(ClientData controller)
			: base(controller)
		{
			this.clientData = controller;
			this.timingInfo = new SessionTimingInfo(this);
			this.incompleteInfo = new IncompleteSessionInfo(this);
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// Saves the current id and state, then makes the session look active under tempValue
		/// without touching the opt-in flag; calls must be paired with RestoreOriginalSessionState
		/// and not nested.
		/// </summary>
		public void TemporarilySwitchSessionState(string tempValue) 
		{
			this.temporarySessionId = this.Id;
			this.temporarySessionState = this.State;

			this.Id = tempValue;
			this.State = SessionState.Active;
		}

		/// <summary>
		/// Puts back the saved id and state; if the saved state was ActiveWithUnappliedOptIn, the
		/// State setter raises the opt-in flag again.
		/// </summary>
		public void RestoreOriginalSessionState() 
		{
			this.Id = this.temporarySessionId;
			this.State = this.temporarySessionState;
		}

		public void RemoveStartSessionEvent()
		{
			lock (this.ControllerLock)
			{
				this.StartSessionEvent = null;
			}
		}

		/// <summary>
		/// Hands the stored start event to the caller once. When one exists, the session is marked
		/// trackable, the event is cleared and the controller saved so the cleared value persists.
		/// With no stored event, null is returned and nothing is saved.
		/// </summary>
		public JSONAnalyticsEvent ExtractStartSessionEventAndBeginIncompleteSessionTracking()
		{
			lock (this.ControllerLock)
			{
				JSONAnalyticsEvent startSessionEvent = this.StartSessionEvent;

				if (startSessionEvent != null)
				{
					// there is a start event therefore this session is trackable
					this.IncompleteInfo.IsTrackable = true;

					this.RemoveStartSessionEvent();
					this.clientData.Save();
				}
				return startSessionEvent;
			}
		}

		/// <summary>
		/// Every event type except the session-start type is ignored; eventObject must not be null,
		/// since its EventType is read first. The stored value is a new JSONAnalyticsEvent built
		/// from the argument, not the argument itself.
		/// </summary>
		public void CaptureStartSessionEvent(JSONAnalyticsEvent eventObject)
		{
			if (eventObject.EventType == (int)InternalEventType.SessionStartEvent)
			{
				lock (this.ControllerLock)
				{
					this.StartSessionEvent = new JSONAnalyticsEvent(eventObject);
				}
			}
		}

		/// <summary>
		/// Sets all the given session fields under one lock so readers never see a partly restored
		/// session; passing ActiveWithUnappliedOptIn also raises the opt-in flag through the State
		/// setter.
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

		#endregion

		#region Event Handlers

		/// <summary>
		/// Starts a new session. The id must be set before IncompleteInfo copies it. A deferred
		/// opt-in is applied first, so this start event is renamed "optIn" and follows the applied
		/// identifiers; setting State to Active afterwards leaves the cleared flag false.
		/// </summary>
		public void HandleSessionBeginning(AnalyticsEventData eventData)
		{
			LoggingManager.InfoEntry(LogCategory.ClientData, "state: {0}, id: {1}, isOptInFromRunningSession: {2}", this.State, this.Id, this.HasOptedInDuringActiveSession);

			string newId = string.Empty;
			lock (this.ControllerLock)
			{
				// A GUID without hyphens gives a 32-character hexadecimal id.
				newId = Guid.NewGuid().ToString().Replace("-", string.Empty);
				this.Id = newId;
				
				if (this.HasOptedInDuringActiveSession)
				{
					this.clientData.EventContainer.ApplyIdentifiers();
					this.HasOptedInDuringActiveSession = false;
					eventData.EventName = "optIn";
				}

				this.UpdateCappingStatus();
				this.IncompleteInfo.HandleSessionBeginning(eventData);
				this.TimingInfo.HandleSessionBeginning(eventData);

				this.State = SessionState.Active;

				this.Diagnostics.TracingEnabled = this.clientData.Session.Diagnostics.TracingEnabled;	
			}

			// Only application clients publish their session id to the process-wide app info, and
			// they do so after the lock is released.
			if (this.clientData.Info.ClientType == ClientType.Application)
			{
				DataManager.ProcessGlobalData.AppInfo.HandleParentAppSessionIdChanged(newId);
			}

			LoggingManager.InfoExit(LogCategory.ClientData, "state: {0}, id: {1}, isOptInFromRunningSession: {2}", this.State, this.Id, this.HasOptedInDuringActiveSession);
		}

		/// <summary>
		/// Closes the running timing interval and writes the accumulated duration into eventData as
		/// an internal parameter; IncompleteInfo does nothing at this step.
		/// </summary>
		public void HandleSessionEnding(AnalyticsEventData eventData)
		{
			LoggingManager.InfoEntry (LogCategory.ClientData, "state: {0}, id: {1}, isOptInFromRunningSession: {2}", this.State, this.Id, this.HasOptedInDuringActiveSession);

			lock (this.ControllerLock)
			{
				this.IncompleteInfo.HandleSessionEnding(eventData);
				this.TimingInfo.HandleSessionEnding(eventData);
			}

			LoggingManager.InfoExit (LogCategory.ClientData, "state: {0}, id: {1}, isOptInFromRunningSession: {2}", this.State, this.Id, this.HasOptedInDuringActiveSession);
		}

        /// <summary>
        /// Final teardown after HandleSessionEnding: the id becomes null, state Inactive, tracing
        /// off, incomplete info reset and duration zeroed. Application clients then report an empty
        /// parent session id.
        /// </summary>
        public void HandleSessionEnded()
        {
            LoggingManager.InfoEntry(LogCategory.ClientData, "state: {0}, id: {1}, isOptInFromRunningSession: {2}", this.State, this.Id, this.HasOptedInDuringActiveSession);

            lock (this.ControllerLock)
            {
                this.Id = null;
                this.State = SessionState.Inactive;
                this.Diagnostics.TracingEnabled = false;

                this.IncompleteInfo.HandleSessionEnded();
                this.TimingInfo.HandleSessionEnded();
            }

			if (this.clientData.Info.ClientType == ClientType.Application)
			{
				DataManager.ProcessGlobalData.AppInfo.HandleParentAppSessionIdChanged(string.Empty);
			}

            LoggingManager.InfoExit(LogCategory.ClientData, "state: {0}, id: {1}, isOptInFromRunningSession: {2}", this.State, this.Id, this.HasOptedInDuringActiveSession);
        }

		/// <summary>
		/// Deactivation folds the foreground time so far into the duration and stops the clock;
		/// activation restarts it, so background time is not counted. Example: begin at 0 s,
		/// deactivate at 30 s, activate at 300 s, end at 320 s gives 30 + 20 = 50 seconds.
		/// </summary>
		public void HandleAppDeactivated(AnalyticsEventData eventData)
		{
			this.TimingInfo.HandleAppDeactivated(eventData);
			this.IncompleteInfo.HandleAppDeactivated(eventData);
		}

		public void HandleAppActivated(AnalyticsEventData eventData)
		{
			this.IncompleteInfo.HandleAppActivated(eventData);
			this.TimingInfo.HandleAppActivated(eventData);
		}

		#endregion
		
		#region Nested type: IncompleteSessionInfo

		/// <summary>
		/// Records the id and tracing flag of the running session so that a session which never
		/// reached HandleSessionEnded can be reported later; only SessionId and IsTraced are data
		/// members.
		/// </summary>
		[DataContract]
		public class IncompleteSessionInfo : DataSubordinate
		{
			#region member variables

			private readonly ClientDataSession parent;
			private string incompleteSessionId = string.Empty;
			private bool isTracedSession;
			/// <summary>
			/// Reset restores this to true, HandleSessionBeginning overwrites it from global
			/// consent, and extracting a start event sets it to true.
			/// </summary>
			private bool isTrackable = true; // default to true

			#endregion

			#region constructor

			public IncompleteSessionInfo(ClientDataSession parent)
				: base(parent.Controller)
			{
				this.parent = parent;
			}

			#endregion

			public void Reset()
			{
				lock (this.ControllerLock)
				{
					this.SessionId = string.Empty;
					this.IsTraced = false;
					this.isTrackable = true; // default we assume to be trackable
				}
			}

			/// <summary>
			/// Copies the parent's id, which the parent has already set, and the parent's current
			/// tracing flag. The session counts as trackable only if the application-specific
			/// consent status is OptedIn.
			/// </summary>
			public void HandleSessionBeginning(AnalyticsEventData startEvent)
			{
				lock (this.ControllerLock)
				{
					var sessionId = this.parent.Id;
					this.SessionId = sessionId;

					this.IsTraced = this.parent.Diagnostics.TracingEnabled;

					// default this on the start event to take the value of optin (with ignore optout).
					this.IsTrackable = DataManager.ProcessGlobalData.Persistent.ApplicationSpecificConsentStatus == AnalyticsConsentStatus.OptedIn;
				}
			}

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

			[IgnoreDataMember]
			public bool IsTrackable
			{
				get
				{
					return this.isTrackable;
				}
				set
				{
					this.isTrackable = value;
				}
			}

			/// <summary>
			/// True only when a trackable session id is stored, since SessionId reads as empty for
			/// untrackable sessions.
			/// </summary>
			[IgnoreDataMember]
			public bool IsIncomplete
			{
				get
				{
					var isIncomplete = !string.IsNullOrEmpty(this.SessionId);
					return isIncomplete;
				}
			}

			[DataMember]
			public string SessionId
			{
				get
				{
					lock (this.ControllerLock)
					{
						var sessionId = string.Empty;

						// An untrackable session reports an empty id, so IsIncomplete is false and
						// the serialized SessionId, read through this getter, is empty too; the
						// field itself keeps the real id.
						if (this.IsTrackable)
						{
							// only log this if this session is suitable for tracking
							sessionId = this.incompleteSessionId;
						}

						return sessionId;
					}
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
			public bool IsTraced
			{
				get
				{
					lock (this.ControllerLock)
					{
						return this.isTracedSession;
					}
				}
				set
				{
					lock (this.ControllerLock)
					{
						this.isTracedSession = value;
					}
				}
			}
		}

		#endregion

		#region Nested type: SessionTimingInfo

		/// <summary>
		/// Accumulates a session's foreground seconds across deactivate/activate cycles;
		/// lastSessionStartTimestamp marks the start of the running interval and is null while none
		/// runs.
		/// </summary>
		[DataContract]
		public class SessionTimingInfo : DataSubordinate
		{
			#region Constants

			private const long SESSION_DURATION_UNDEFINED = 0;

			#endregion

			#region member variables

			private readonly ClientDataSession parent;
			private int sessionDurationInSeconds;
			private DateTime? lastSessionStartTimestamp;
			private bool sessionTrackingAllowed = false;

			#endregion

			#region constructor

			public SessionTimingInfo(ClientDataSession parent)
				: base(parent.Controller)
			{
				this.parent = parent;
			}

			#endregion

			#region methods

			private void Reset()
			{
				lock (this.ControllerLock)
				{
					this.ClearDuration();
					this.ClearSessionStartTime();
				}
			}

			/// <summary>
			/// A negative duration is logged and left off the event rather than written as
			/// aac.session.duration.
			/// </summary>
			public static void AugmentWithSessionDuration(AnalyticsEventData eventData, int durationInSeconds)
			{
				// sanity, since we have seen the session duration inexplicably go negative
				if (durationInSeconds >= 0)
				{
					eventData["aac.session.duration", CustomParameterType.Internal] =
						durationInSeconds;
				}
				else
				{
					LoggingManager.Warn("Detected negative length duration!: {0}", durationInSeconds);
				}
			}

			public void HandleSessionBeginning(AnalyticsEventData eventData)
			{
				lock (this.ControllerLock)
				{
					this.ResetSessionStartTime(eventData.Timestamp);
				}
			}

			/// <summary>
			/// The running interval is added before the total is read, so the reported duration
			/// covers time up to eventData.Timestamp.
			/// </summary>
			public void HandleSessionEnding(AnalyticsEventData eventData)
			{
				int duration;
				lock (this.ControllerLock)
				{
					this.UpdateDuration(eventData.Timestamp);
					duration = this.SessionDurationInSeconds;
					SessionTimingInfo.AugmentWithSessionDuration(eventData, duration);
				}
			}

			/// <summary>
			/// Only the duration is zeroed here; the start timestamp is replaced at the next
			/// session beginning.
			/// </summary>
			public void HandleSessionEnded()
			{
				lock (this.ControllerLock)
				{
					this.ClearDuration();
				}
			}

			public void HandleAppDeactivated(AnalyticsEventData eventData)
			{
				lock (this.ControllerLock)
				{
					this.UpdateDuration(eventData.Timestamp);
					this.ClearSessionStartTime();
				}
			}

			public void HandleAppActivated(AnalyticsEventData eventData)
			{
				lock (this.ControllerLock)
				{
					this.ResetSessionStartTime(eventData.Timestamp);
				}
			}

			#endregion

			#region member access

			[IgnoreDataMember]
			public int SessionDurationInSeconds
			{
				get
				{
					lock (this.ControllerLock)
					{
						return this.sessionDurationInSeconds;
					}
				}
				set
				{
					lock (this.ControllerLock)
					{
						this.sessionDurationInSeconds = value;
					}
				}
			}

			[IgnoreDataMember]
			private bool IsLastSessionStartTimestampInitialized
			{
				get
				{
					return (this.lastSessionStartTimestamp.HasValue && this.lastSessionStartTimestamp.HasValue);
				}
			}

			#endregion

			#region private methods

			private void ClearSessionStartTime()
			{
				this.lastSessionStartTimestamp = null;
			}

			private void ResetSessionStartTime(DateTime timestamp)
			{
				this.lastSessionStartTimestamp = timestamp;
			}

			/// <summary>
			/// Adds the seconds between the last start timestamp and timestamp. Convert.ToInt32
			/// rounds to the nearest whole second and sends halves to the even number, so 29.5 s
			/// adds 30 and 30.5 s also adds 30. With no start timestamp nothing is added. The start
			/// timestamp itself is not moved here.
			/// </summary>
			private void UpdateDuration(DateTime timestamp)
			{
				lock (this.ControllerLock)
				{
					// assert that we have a valid timestamp.
					// Scenario:
					//   1. lets say user is in the middle of tracking a session (e.g. tracking pages and optin, optout events)
					//   2. user opts out (therefore at this point timestamp is cleared)
					//   3. session ends (at this point there is no valid timestamp therefore diff will not be computable)
					// therefore check here
					if (this.IsLastSessionStartTimestampInitialized)
					{
						// get timediffrence in seconds and add it to existing duration
						var diff = timestamp - this.lastSessionStartTimestamp.Value;
						
						// NOTE: this conversion/cast can throw an exception, as the seconds value in the TimeSpan are a Double vs. an Int32 here.
						var durationFromStartTimestampInSeconds = Convert.ToInt32(diff.TotalSeconds);
						this.SessionDurationInSeconds += durationFromStartTimestampInSeconds;
					}
				}
			}

			private void ClearDuration()
			{
				this.SessionDurationInSeconds = (int)SESSION_DURATION_UNDEFINED;
			}

			#endregion
		}
		#endregion

		#region enums

		/// <summary>
		/// ActiveWithUnappliedOptIn marks an active session during which the user opted in; that
		/// opt-in is applied when the next session begins.
		/// </summary>
		public enum SessionState
		{
			Inactive,
			Active,
			ActiveWithUnappliedOptIn
		}

		#endregion

		#region Global Data & Event Handling

		/// <summary>
		/// The base handling runs first. Only OptedIn and OptedOut change session data here, and
		/// every other status is ignored.
		/// </summary>
		public override void HandleConsentStateChanged(AnalyticsConsentStatus consentStatus)
		{
			base.HandleConsentStateChanged(consentStatus);

			lock (this.ControllerLock)
			{

				switch (consentStatus)
				{
					case AnalyticsConsentStatus.OptedIn:
						this.HandleUserOptedIn();
						break;
					case AnalyticsConsentStatus.OptedOut:
						this.HandleUserOptedOut();
						break;
				}
			}
		}

		/// <summary>
		/// Inactive sessions apply identifiers at once; active ones only move to
		/// ActiveWithUnappliedOptIn, whose setter raises the flag that HandleSessionBeginning acts
		/// on.
		/// </summary>
		private void HandleUserOptedIn()
		{
			LoggingManager.InfoEntry(LogCategory.ClientData, "state: {0}", this.State);

			switch (this.State)
			{

				case SessionState.Active:
				case SessionState.ActiveWithUnappliedOptIn:
					// session open, do not apply optin to primary container, but set flag
					// so that when we start our next session we use a session start event 
					// for the optin containing the optin params
					// NOTE: if a session event transition happens while we are in this state, app closed/opened/closed/etc.. this flag will still be set
					// and we will see correctly a tracked optin at the start of our session.
					LoggingManager.Info(LogCategory.ClientData, "opt in when session is open...");
					this.State = SessionState.ActiveWithUnappliedOptIn;
					break;

				case SessionState.Inactive:
					// session closed, apply optin to primary container and persist it to repositories so that we
					// log it when the session opens again
					LoggingManager.Info(LogCategory.ClientData, "opt in when session is closed/inactive...");
					this.clientData.EventContainer.ApplyIdentifiers();
					break;
			}
			LoggingManager.InfoExit(LogCategory.ClientData, "state: {0}", this.State);
		}



		/// <summary>
		/// In an active session, pending secondary events are dropped before identifiers are
		/// applied; the state and the opt-in flag stay unchanged.
		/// </summary>
		private void HandleUserOptedOut()
		{
			LoggingManager.InfoEntry(LogCategory.ClientData, "state: {0}", this.State);

			switch (this.State)
			{
				case SessionState.Active:
				case SessionState.ActiveWithUnappliedOptIn:
					// Note: we dont need to set this flag false since the session is going to immediately transition to being inactive 
					// and we dont want to wipe out the original state of whether or not this session was started off with an optin
					// e.g. app is foregrounded, optin, app is backgrounded --> the fact that we passed through an optin while running is important, and represented in this flag

					// cleanup...
					var container = this.clientData.EventContainer;

					// clear outstanding events
					container.ClearSecondaryEvents();

					// circulate optout data
					container.ApplyIdentifiers();

					break;

				case SessionState.Inactive:
					// no active sessions, so nothing to do here...
					break;
			}

			LoggingManager.InfoExit(LogCategory.ClientData, "state: {0}", this.State);
		}



		/// <summary>
		/// With capping enabled and a configured value N, Next(1, N + 1) picks from 1 to N and only
		/// a 1 leaves the session uncapped, so N = 4 caps draws 2, 3 and 4. N = 1 or 0 never caps,
		/// since Next(1, 1) returns 1. Any exception, including one from a negative N, leaves the
		/// session uncapped. The controller is saved only when the capped flag changes.
		/// </summary>
		private void UpdateCappingStatus()
		{
			LoggingManager.InfoEntry(LogCategory.ClientData);

			lock (this.ControllerLock)
			{
				// possibly cap or uncap the session...
				bool wasCapped = false, isCapped = false;
				wasCapped = this.IsCapped;
				try
				{
					bool isFrquencyCappingEnabled = clientData.OverTheAirConfig.IsFrequencyCappingEnabled;


					if (isFrquencyCappingEnabled)
					{
						// capping enabled, see if we should cap this session
						isCapped = !(frequencyCappingRandomizer.Next(1, clientData.OverTheAirConfig.FrequencyCapping + 1) == 1);
					}
				}
				catch (System.Exception e)
				{
					LoggingManager.Exception(e);
					isCapped = false;
				}

				if (wasCapped != isCapped)
				{
					// clean up state if the state has changed...
					this.IsCapped = isCapped;
					this.clientData.Save();
				}

				LoggingManager.InfoExit(LogCategory.ClientData, "was capped: {0}, is capped: {1}", wasCapped, isCapped);
			}
		}

		#endregion
	}
}
