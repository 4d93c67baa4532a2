namespace Nokia.Analytics
{
    using System;
    using Nokia.Analytics.Internal.Enums;

    /// <summary>
    /// Represents the set of logging related offerings from the Analytics class.
    /// </summary>
    public class AnalyticsLogging
    {
        private readonly AnalyticsHandle analytics;

        /// <summary>
        /// A thin wrapper: unlike the async proxy, it never queues, and every call goes directly to
        /// the handle it wraps.
        /// </summary>
        internal AnalyticsLogging(AnalyticsHandle analytics)
        {
            this.analytics = analytics;
        }

        /// <summary>
        /// Logs the data upon any kind of user interactions.
        /// </summary>
        /// <param name="screenName">Specifies the unique identifier of the screen the activity occurred upon.</param>
        /// <param name="eventIdentifier">Defines an identifier which is unique within the context of the screen, and the particular moment of interaction upon that screen.</param>
        public void LogUserActivity(string screenName, string eventIdentifier)
        {
            // No argument checks here; any validation of screenName and eventIdentifier depends on
            // AnalyticsEventData or the handle.
            AnalyticsEventData eventData = new AnalyticsEventData(
                InternalEventType.ActivityEvent,
                screenName,
                eventIdentifier);
            this.LogEvent(eventData);
        }

        /// <summary>
        /// Logs the data upon any kind of user interactions.
        /// </summary>
        /// <param name="screenName">Specifies the unique identifier of the screen the activity occurred upon.</param>
        /// <param name="eventIdentifier">Defines an identifier which is unique within the context of the screen, and the particular moment of interaction upon that screen.</param>
        /// <param name="eventTimestamp">Specifies the exact time the event was triggered.</param>
        /// <param name="customParameters">Defines additional custom parameters, which are bound to the outline of the analytics collection.</param>
        public void LogUserActivity(string screenName, string eventIdentifier, DateTime eventTimestamp, AnalyticsCustomParameters customParameters = null)
        {
            AnalyticsEventData eventData;
            // The constructor is chosen by parameter presence, so a null customParameters is
            // allowed in this overload.
            if (customParameters == null)
            {
                eventData = new AnalyticsEventData(
                    InternalEventType.ActivityEvent,
                    screenName,
                    eventIdentifier,
                    eventTimestamp);
            }
            else
            {
                eventData = new AnalyticsEventData(
                    InternalEventType.ActivityEvent,
                    screenName,
                    eventIdentifier,
                    eventTimestamp,
                    customParameters);
            }
            this.LogEvent(eventData);
        }

        /// <summary>
        /// Logs the data upon any kind of user interactions.
        /// </summary>
        /// <param name="screenName">Specifies the unique identifier of the screen the activity occurred upon.</param>
        /// <param name="eventIdentifier">Defines an identifier which is unique within the context of the screen, and the particular moment of interaction upon that screen.</param>
        /// <param name="customParameters">Defines additional custom parameters, which are bound to the outline of the analytics collection.</param>
        public void LogUserActivity(string screenName, string eventIdentifier, AnalyticsCustomParameters customParameters)
        {
            AnalyticsEventData eventData = new AnalyticsEventData(
                InternalEventType.ActivityEvent,
                screenName,
                eventIdentifier);

            // The event is built before the null check, so a null customParameters throws only
            // after construction. This overload rejects null, while the timestamp overload accepts
            // it.
            if (customParameters == null)
            {
                throw new ArgumentNullException("customParameters");
            }

            // Parameters are copied at call time, so later changes to the caller's collection do
            // not affect the event.
            eventData.Parameters.AddRange(customParameters);
            this.LogEvent(eventData);
        }

        /// <summary>
        /// Logs the data upon any domain related selective interactions.
        /// </summary>
        /// <param name="screenName">Specifies the unique identifier of the screen the activity occurred upon.</param>
        /// <param name="eventIdentifier">Defines an identifier which is unique within the context of the screen, and the particular moment of interaction upon that screen.</param>
        public void LogDomainActivity(string screenName, string eventIdentifier)
        {
            AnalyticsEventData eventData = new AnalyticsEventData(
                InternalEventType.DomainActivityEvent,
                screenName,
                eventIdentifier);
            this.LogEvent(eventData);
        }

        /// <summary>
        /// Logs the data upon any domain related selective interactions.
        /// </summary>
        /// <param name="screenName">Specifies the unique identifier of the screen the activity occurred upon.</param>
        /// <param name="eventIdentifier">Defines an identifier which is unique within the context of the screen, and the particular moment of interaction upon that screen.</param>
        /// <param name="eventTimestamp">Specifies the exact time the event was triggered.</param>
        /// <param name="customParameters">Defines additional custom parameters, which are bound to the outline of the analytics collection.</param>
        public void LogDomainActivity(string screenName, string eventIdentifier, DateTime eventTimestamp, AnalyticsCustomParameters customParameters = null)
        {
            AnalyticsEventData eventData;

            // A null customParameters is accepted here, unlike the overload without a timestamp.
            if (customParameters == null)
            {
                eventData = new AnalyticsEventData(
                InternalEventType.DomainActivityEvent,
                screenName,
                eventIdentifier,
                eventTimestamp);
            }
            else
            {
                eventData = new AnalyticsEventData(
                InternalEventType.DomainActivityEvent,
                screenName,
                eventIdentifier,
                eventTimestamp,
                customParameters);
            }

            this.LogEvent(eventData);
        }

        /// <summary>
        /// Logs the data upon any domain related selective interactions.
        /// </summary>
        /// <param name="screenName">Specifies the unique identifier of the screen the activity occurred upon.</param>
        /// <param name="eventIdentifier">Defines an identifier which is unique within the context of the screen, and the particular moment of interaction upon that screen.</param>
        /// <param name="customParameters">Defines additional custom parameters, which are bound to the outline of the analytics collection.</param>
        public void LogDomainActivity(string screenName, string eventIdentifier, AnalyticsCustomParameters customParameters)
        {
            AnalyticsEventData eventData = new AnalyticsEventData(
                InternalEventType.DomainActivityEvent,
                screenName,
                eventIdentifier);

            // Null is rejected here, consistent with the other overloads that take parameters
            // without a timestamp.
            if (customParameters == null)
            {
                throw new ArgumentNullException("customParameters");
            }

            eventData.Parameters.AddRange(customParameters);
            this.LogEvent(eventData);
        }

        /// <summary>
        /// Logs the data uppon any kind of errors.
        /// </summary>
        /// <param name="screenName">Specifies the unique identifier of the screen the activity occurred upon.</param>
        /// <param name="eventIdentifier">Defines an identifier which is unique within the context of the screen, and the particular moment of interaction upon that screen.</param>
        public void LogError(string screenName, string eventIdentifier)
        {
            AnalyticsEventData eventData = new AnalyticsEventData(
                InternalEventType.ErrorEvent,
                screenName,
                eventIdentifier);
            this.LogEvent(eventData);
        }

        /// <summary>
        /// Logs the data uppon any kind of errors.
        /// </summary>
        /// <param name="screenName">Specifies the unique identifier of the screen the activity occurred upon.</param>
        /// <param name="eventIdentifier">Defines an identifier which is unique within the context of the screen, and the particular moment of interaction upon that screen.</param>
        /// <param name="eventTimestamp">Specifies the exact time the event was triggered.</param>
        /// <param name="customParameters">Defines additional custom parameters, which are bound to the outline of the analytics collection.</param>
        public void LogError(string screenName, string eventIdentifier, DateTime eventTimestamp, AnalyticsCustomParameters customParameters = null)
        {
            AnalyticsEventData eventData;

            // A null customParameters is accepted here, unlike the overload without a timestamp.
            if (customParameters == null)
            {
                eventData = new AnalyticsEventData(
                InternalEventType.ErrorEvent,
                screenName,
                eventIdentifier,
                eventTimestamp);
            }
            else
            {
                eventData = new AnalyticsEventData(
                InternalEventType.ErrorEvent,
                screenName,
                eventIdentifier,
                eventTimestamp,
                customParameters);
            }

            this.LogEvent(eventData);
        }

        /// <summary>
        /// Logs the data uppon any kind of errors.
        /// </summary>
        /// <param name="screenName">Specifies the unique identifier of the screen the activity occurred upon.</param>
        /// <param name="eventIdentifier">Defines an identifier which is unique within the context of the screen, and the particular moment of interaction upon that screen.</param>
        /// <param name="customParameters">Defines additional custom parameters, which are bound to the outline of the analytics collection.</param>
        public void LogError(string screenName, string eventIdentifier, AnalyticsCustomParameters customParameters)
        {
            AnalyticsEventData eventData = new AnalyticsEventData(
                InternalEventType.ErrorEvent,
                screenName,
                eventIdentifier);

            // Null is rejected after the event is built; nothing is logged in that case.
            if (customParameters == null)
            {
                throw new ArgumentNullException("customParameters");
            }

            eventData.Parameters.AddRange(customParameters);
            this.LogEvent(eventData);
        }

        /// <summary>
        /// Logs the data upon receiving any primary analytics collection.
        /// </summary>
        /// <param name="screenName">Specifies the unique identifier of the screen the activity occurred upon.</param>
        /// <param name="eventIdentifier">Defines an identifier which is unique within the context of the screen, and the particular moment of interaction upon that screen.</param>
        public void LogPrimaryData(string screenName, string eventIdentifier)
        {
           AnalyticsEventData eventData = new AnalyticsEventData(
                InternalEventType.PrimaryDataEvent,
                screenName,
                eventIdentifier);
            this.LogEvent(eventData);
        }

        /// <summary>
        /// Logs the data upon receiving any primary analytics collection.
        /// </summary>
        /// <param name="screenName">Specifies the unique identifier of the screen the activity occurred upon.</param>
        /// <param name="eventIdentifier">Defines an identifier which is unique within the context of the screen, and the particular moment of interaction upon that screen.</param>
        /// <param name="customParameters">Defines additional custom parameters, which are bound to the outline of the analytics collection.</param>
        public void LogPrimaryData(string screenName, string eventIdentifier, AnalyticsCustomParameters customParameters)
        {
            AnalyticsEventData eventData = new AnalyticsEventData(
                InternalEventType.PrimaryDataEvent,
                screenName,
                eventIdentifier);

            // Null is rejected; to log primary data without parameters, use the two-argument
            // overload.
            if (customParameters == null)
            {
                throw new ArgumentNullException("customParameters");
            }

            eventData.Parameters.AddRange(customParameters);
            this.LogEvent(eventData);
        }

        /// <summary>
        /// All overloads converge here; there is no handle null check, so the wrapper requires a
        /// live handle.
        /// </summary>
        private void LogEvent(AnalyticsEventData eventData)
        {
            this.analytics.DoLogEvent(eventData);
        }
    }
}
