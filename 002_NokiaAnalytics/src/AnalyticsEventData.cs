/*
 * Describes one analytics event: its type, screen and event names, a timestamp and custom
 * parameters split into client and internal kinds. Every constructor ends in the internal one that
 * takes a timestamp. That constructor sets the names through the validating property setters and
 * appends the caller's parameter data into a new container held by this event. The type is stored
 * as one int and exposed both as the public EventTypes and as the internal InternalEventType.
 * Internal predicates classify an event by that type and by fixed name strings, including the
 * incomplete-session names that IncompleteSessionDetection writes.
 */
using System;

using Nokia.Analytics.Internal.Enums;


namespace Nokia.Analytics
{
    public class AnalyticsEventData
    {
        private string eventName;
        private string screenName;
        /// <summary>
        /// Holds the raw enum value shared by EventType and InternalEventType. A cast from one enum
        /// passes through unchanged, so the two enums must agree on numeric values for the public
        /// constructor's cast to mean the same type.
        /// </summary>
        private int eventType;

        /// <param name="eventType">The event type.</param>
        /// <param name="screenName">The screen name.</param>
        /// <param name="eventName">The event name.</param>
        /// <param name="parameters">The parameters.</param>
        public AnalyticsEventData(
            AnalyticsHandle.EventTypes eventType,
            string screenName,
            string eventName,
            AnalyticsCustomParameters parameters = null)
            : this((InternalEventType)eventType, screenName, eventName, DateTime.Now, parameters)
        {
        }

        /// <param name="screenName">The screen name.</param>
        /// <param name="eventName">The event name.</param>
        /// <param name="parameters">The parameters.</param>
        public AnalyticsEventData(
            string screenName,
            string eventName,
            AnalyticsCustomParameters parameters = null)
            : this(InternalEventType.ActivityEvent, screenName, eventName, parameters)
        {
        }

        /// <param name="eventType">The event type.</param>
        /// <param name="screenName">The screen name.</param>
        /// <param name="eventName">The event name.</param>
        /// <param name="parameters">The parameters.</param>
        internal AnalyticsEventData(
            InternalEventType eventType,
            string screenName,
            string eventName,
            AnalyticsCustomParameters parameters = null)
            : this(eventType, screenName, eventName, DateTime.Now, parameters)
        {
        }

        /// <param name="eventType">The event type.</param>
        /// <param name="screenName">The screen name.</param>
        /// <param name="eventName">The event name.</param>
        /// <param name="parameters">The parameters.</param>
        /// <param name="timestamp">The time of the event.</param>
        internal AnalyticsEventData(
            InternalEventType eventType,
            string screenName,
            string eventName,
            DateTime timestamp,
            AnalyticsCustomParameters parameters = null)
        {
            // The names are assigned through the properties, not the fields, so the setters'
            // validation also runs at construction.
            this.InternalEventType = eventType;
            this.ScreenName = screenName;
            this.EventName = eventName;
            this.Timestamp = timestamp;
            // A new container is created every time, so a null parameters argument still leaves
            // Parameters non-null and empty.
            this.Parameters = new AnalyticsCustomParameters();

            if (parameters != null)
            {
                // Client and internal data are appended separately, so each keeps its
                // CustomParameterType in the new container.
                this.Parameters.AppendData(parameters.ClientCustomParameterData, CustomParameterType.Client);
                this.Parameters.AppendData(parameters.InternalCustomParameterData, CustomParameterType.Internal);
            }
        }

        /// <param name="source">The event to clone from.</param>
        public static AnalyticsEventData Clone(AnalyticsEventData source)
        {
            // Clone keeps the source Timestamp; the public constructors would stamp DateTime.Now
            // instead.
            if (source == null)
                throw new ArgumentNullException("source");

            // The parameters are rebuilt into a fresh object, and the constructor then appends
            // them into yet another container of its own.
            var sourceParams = new AnalyticsCustomParameters();
            sourceParams.AppendData(source.Parameters.ClientCustomParameterData, CustomParameterType.Client);
            sourceParams.AppendData(source.Parameters.InternalCustomParameterData, CustomParameterType.Internal);

            return new AnalyticsEventData(source.InternalEventType, source.ScreenName, source.EventName, source.Timestamp, sourceParams);
        }


        #region Public properties

        /// <summary>
        /// Gets or sets the event type.
        /// </summary>
        public AnalyticsHandle.EventTypes EventType
        {
            // This casts the stored int to the public enum; it does not check that the value is
            // defined there.
            get { return (AnalyticsHandle.EventTypes)this.eventType; }
            set { this.eventType = (int)value; }
        }

        /// <summary>
        /// Gets or sets the name of the screen.
        /// </summary>
        /// <exception cref="ArgumentNullException" />
        public string ScreenName
        {
            get { return this.screenName; }
            set
            {
                // Validate takes the value by ref, so the value stored on the next line may be one
                // the validator changed.
                Internal.Validation.ApiStringValidation.Validate(ref value, true, Internal.Constants.ApiLimitationConstants.MAXIMUM_SCREEN_OR_EVENT_NAME_LENGTH, true, null);
                this.screenName = value;
            }
        }

        /// <summary>
        /// Gets or sets the name of the event.
        /// </summary>
        /// <exception cref="ArgumentNullException" />
        public string EventName
        {
            get { return this.eventName; }
            set
            {
                Internal.Validation.ApiStringValidation.Validate(ref value, true, Internal.Constants.ApiLimitationConstants.MAXIMUM_SCREEN_OR_EVENT_NAME_LENGTH, true, null);
                this.eventName = value;
            }
        }

        /// <summary>
        /// Gets the parameters.
        /// </summary>
        public AnalyticsCustomParameters Parameters { get; private set; }

        #endregion Public properties


        internal bool IsDeactivate
        {
            // Matching is ordinal and case-sensitive, so "AppDeactivated" is not a deactivate
            // event. The event must also be an ActivityEvent.
            get { return this.InternalEventType == InternalEventType.ActivityEvent && string.Compare(this.EventName, "appDeactivated", StringComparison.Ordinal) == 0; }
        }

        internal bool IsActivate
        {
            get { return this.InternalEventType == InternalEventType.ActivityEvent && string.Compare(this.EventName, "appActivated", StringComparison.Ordinal) == 0; }
        }

        internal bool IsSessionStop
        {
            get { bool isSessionStop = this.InternalEventType == InternalEventType.SessionStopEvent; return isSessionStop; }
        }

        internal bool IsSessionStart
        {
            get { bool isSessionStart = this.InternalEventType == InternalEventType.SessionStartEvent; return isSessionStart; }
        }

        internal bool IsSessionStartConsentChange
        {
            // This tests ScreenName rather than EventName, and only on session-start events.
            get { bool result = this.IsSessionStart && string.Compare(this.ScreenName, "aac.privacy.consent.change", StringComparison.Ordinal) == 0; return result; }
        }

        internal bool IsSessionStopInitiatedByClient
        {
            // A session stop counts as client-initiated unless its event name is one of the two
            // incomplete-session names that IncompleteSessionDetection gives to the stop events it
            // creates.
            get { bool isClientInitiatedSessionStop = this.IsSessionStop && string.Compare(this.EventName, "aac.session.incomplete.background", StringComparison.Ordinal) != 0 && string.Compare(this.EventName, "aac.session.incomplete.foreground", StringComparison.Ordinal) != 0; return isClientInitiatedSessionStop; }
        }

        internal bool IsActivity
        {
            get { bool isActivity = this.InternalEventType == InternalEventType.ActivityEvent; return isActivity; }
        }

        internal bool IsDomainActivity
        {
            get { bool isDomainActivity = this.InternalEventType == InternalEventType.DomainActivityEvent; return isDomainActivity; }
        }

        /// <summary>
        /// Three internal types count as primary: the plain primary data event and both consent
        /// opt-in and opt-out variants.
        /// </summary>
        internal bool IsPrimary
        {
            get
            {
                bool isPrimaryEvent = false;

                switch (this.InternalEventType)
                {
                    case InternalEventType.PrimaryDataEvent:
                    case InternalEventType.PrimaryDataConsentOptIn:
                    case InternalEventType.PrimaryDataConsentOptOut:
                        isPrimaryEvent = true;
                        break;
                }
                return isPrimaryEvent;
            }
        }

        /// <summary>
        /// This view shares the same int as EventType, so setting either property changes both.
        /// </summary>
        internal InternalEventType InternalEventType
        {
            get { return (InternalEventType)this.eventType; }
            set { this.eventType = (int)value; }
        }

        internal DateTime Timestamp { get; set; }

        /// <summary>
        /// The public indexer only reaches client-kind parameters; internal-kind ones need the
        /// two-key internal indexer.
        /// </summary>
        public object this[string key]
        {
            get { return this[key, CustomParameterType.Client];  }
            set { this[key, CustomParameterType.Client] = value; }
        }

        internal object this[string key, CustomParameterType type]
        {
            get { return Parameters[key, type];  }
            set { Parameters[key, type] = value; }
        }
    }
}
