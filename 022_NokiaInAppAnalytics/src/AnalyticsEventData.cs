/*
 * Holds one analytics event: its type, screen name, event name, timestamp and its own container of
 * custom parameters, split into client and internal data. Every constructor funnels into the
 * timestamped internal one, which assigns through the validating name setters, so a name that
 * fails validation stops construction. The public event type and the internal event type are two
 * views over one stored integer. Internal flags classify the event (activation, deactivation,
 * session start and stop) by its type and exact event name.
 */
using Nokia.InAppAnalytics.Internal.Constants;
using Nokia.InAppAnalytics.Internal.Enums;
using Nokia.InAppAnalytics.Internal.Validation;
using System;

namespace Nokia.InAppAnalytics
{
    /// <summary>
    /// This class holds all event data.
    /// </summary>
    public class AnalyticsEventData
    {
        private string eventName;
        private string screenName;

        /// <summary>
        /// Stored as int so that EventType and InternalEventType can both cast through it.
        /// Whichever setter runs last decides the value both getters return.
        /// </summary>
        private int eventType;

        #region Constructors

        /// <summary>
        /// This constructor creates an event data object and populates the basic plus specific event parameters.
        /// </summary>
        /// <param name="eventType">The type of event: Required</param>
        /// <param name="screenName">The screen name where the event arises from: Required</param>
        /// <param name="eventName">The name for this event. Required</param>
        /// <param name="parameters">A dictionary of custom event specific parameters. Optional (default is null)</param>
        /// <exception cref="System.ArgumentException">If an argument has a value that is too long (e.g. the event name)</exception>
        public AnalyticsEventData(Analytics.EventTypes eventType, string screenName, string eventName,
            AnalyticsCustomParameters parameters = null) :
            this((InternalEventType)eventType, screenName, eventName, DateTime.Now, parameters)
        {
        }

        /// <summary>
        /// Shorthand for an activity event: it forwards with Analytics.EventTypes.ActivityEvent and
        /// stamps the current local time.
        /// </summary>
        public AnalyticsEventData(string screenName, string eventName,
            AnalyticsCustomParameters parameters = null) :
            this(Analytics.EventTypes.ActivityEvent, screenName, eventName, parameters)
        {
        }

        /// <summary>
        /// Used by internal code that needs event types the public enum does not expose. The
        /// timestamp is DateTime.Now at construction.
        /// </summary>
        internal AnalyticsEventData(InternalEventType eventType, string screenName, string eventName, AnalyticsCustomParameters parameters = null) :
            this(eventType, screenName, eventName, DateTime.Now, parameters)
        {
        }

        /// <summary>
        /// The only constructor that assigns fields; all others end here. A null parameters
        /// argument yields an empty container, never null, so Parameters can always be
        /// dereferenced.
        /// </summary>
        internal AnalyticsEventData(InternalEventType eventType, string screenName, string eventName, DateTime timestamp, AnalyticsCustomParameters parameters = null)
        {
            // ScreenName and EventName are set through their properties, so each value is
            // validated against MAXIMUM_SCREEN_OR_EVENT_NAME_LENGTH. An ArgumentException from
            // either one leaves no object behind.
            InternalEventType = eventType;
            ScreenName    = screenName;
            EventName     = eventName;
            Timestamp = timestamp;

            // The event gets its own container, and the caller's client and internal data are
            // appended into it, each under its own CustomParameterType. The caller's container is
            // not kept.
            Parameters = new AnalyticsCustomParameters();
            if (parameters != null)
            {
                Parameters.AppendData(parameters.ClientCustomParameterData, CustomParameterType.Client);
                Parameters.AppendData(parameters.InternalCustomParameterData, CustomParameterType.Internal);
            }
        }
        #endregion
        /// <summary>
        /// Creates a clone of the specified AnalyticsEventData instance.
        /// </summary>
        /// <param name="source">The AnalyticsEventData to clone</param>
        /// <returns>The clone of the specified AnalyticsEventData instance</returns>
        public static AnalyticsEventData Clone(AnalyticsEventData source)
        {
            if (source == null)
            {
                throw new ArgumentNullException("source");
            }

            AnalyticsCustomParameters customParams = new AnalyticsCustomParameters();
            customParams.AppendData(source.Parameters.ClientCustomParameterData, CustomParameterType.Client);
            customParams.AppendData(source.Parameters.InternalCustomParameterData, CustomParameterType.Internal);

            // Keeps the source's timestamp rather than taking the current time. It always returns
            // a plain AnalyticsEventData, even when the source is a derived type.
            return new AnalyticsEventData(source.InternalEventType, source.ScreenName, source.EventName, source.Timestamp, customParams);
        }

        public Analytics.EventTypes EventType
        {
            get
            {
                return (Analytics.EventTypes)eventType;
            }
            set
            {
                eventType = (int)value;
            }
        }

        public string ScreenName
        {
            get
            {
                return screenName;
            }
            set
            {
                // The value is passed by ref, so what gets stored is whatever the validator leaves
                // in it.
                ApiStringValidation.Validate(ref value, true, ApiLimitationConstants.MAXIMUM_SCREEN_OR_EVENT_NAME_LENGTH, true, null);
                screenName = value;
            }
        }

        public string EventName
        {
            get
            {
                return eventName;
            }
            set
            {
                ApiStringValidation.Validate(ref value, true, ApiLimitationConstants.MAXIMUM_SCREEN_OR_EVENT_NAME_LENGTH, true, null);
                eventName = value;
            }
        }

        /// <summary>
        /// Set only by the constructor; never null after construction.
        /// </summary>
        public AnalyticsCustomParameters Parameters { get; private set; }

        /// <summary>
        /// Public access reaches only client parameters; internal parameters need the two-argument
        /// indexer.
        /// </summary>
        public object this[string key]
        {
            get
            {
                return this[key, CustomParameterType.Client];
            }
            set
            {
                this[key, CustomParameterType.Client] = value;
            }
        }

        internal bool IsDeactivate
        {
            get
            {
                // The ordinal comparison is case-sensitive: an ActivityEvent named
                // "AppDeactivated" does not count as a deactivation.
                return (InternalEventType == InternalEventType.ActivityEvent
                    && 0 == string.Compare(EventName, "appDeactivated", StringComparison.Ordinal));
            }
        }

        internal bool IsActivate
        {
            get
            {
                return (InternalEventType == InternalEventType.ActivityEvent
                    && 0 == string.Compare(EventName, "appActivated", StringComparison.Ordinal));
            }
        }

        internal bool IsSessionStop
        {
            get
            {
                return (InternalEventType == InternalEventType.SessionStopEvent);
            }
        }

        internal bool IsSessionStart
        {
            get
            {
                return (InternalEventType == InternalEventType.SessionStartEvent);
            }
        }

        internal bool IsNormalSessionStop
        {
            get
            {
                // Excludes the synthetic stop events that IncompleteSessionDetection logs under
                // the names "deactivatedSession" and "unfinishedSession". Only a stop raised for a
                // live session counts as normal.
                return IsSessionStop
                    && (0 != string.Compare("deactivatedSession", EventName, StringComparison.Ordinal))
                    && (0 != string.Compare("unfinishedSession", EventName, StringComparison.Ordinal));
            }
        }

        internal InternalEventType InternalEventType
        {
            get
            {
                return (InternalEventType)eventType;
            }
            set
            {
                eventType = (int)value;
            }
        }

        /// <summary>
        /// Not validated. Clone copies it unchanged, so a clone keeps the original event time.
        /// </summary>
        internal DateTime Timestamp { get; set; }

        internal object this[string key, CustomParameterType type]
        {
            get
            {
                return Parameters[key, type];
            }
            set
            {
                Parameters[key, type] = value;
            }
        }
    }
}
