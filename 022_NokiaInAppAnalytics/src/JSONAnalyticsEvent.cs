namespace Nokia.InAppAnalytics
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    using Nokia.InAppAnalytics.Internal.Utilities;

    /// <summary>
    /// Data class for mapping individual events to Json.
    /// </summary>
    [DataContract]
    internal class JSONAnalyticsEvent : JSONAnalyticsCoreItem, IComparable<JSONAnalyticsEvent>
    {
        /// <summary>
        /// Default constructor.
        /// </summary>
        public JSONAnalyticsEvent()
        {
            // A zero timestamp means the 1970 start instant, and a zero timezone means no offset.
            this.Timestamp = 0;
            this.Timezone = 0;
            this.SessionId = string.Empty;
            this.CustomParameters = new Dictionary<string, object>();
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="source">Source object to copy.</param>
        public JSONAnalyticsEvent(JSONAnalyticsEvent source)
            : base(source)
        {
            // CustomParameters gets a new dictionary, but its values are the same objects as in
            // the source.
            this.Timestamp = source.Timestamp;
            this.Timezone = source.Timezone;
            this.SessionId = source.SessionId;
            this.CustomParameters = new Dictionary<string, object>(source.CustomParameters);
        }

        /// <summary>
        /// Constructor with parameters.
        /// </summary>
        /// <param name="sessionId">Session-ID.</param>
        /// <param name="eventData">Event data.</param>
        public JSONAnalyticsEvent(string sessionId, AnalyticsEventData eventData)
            : base(eventData.InternalEventType, eventData.ScreenName, eventData.EventName)
        {
            // The timestamp is read once so that Timestamp and Timezone are derived from the same
            // instant.
            DateTime evTimestamp = eventData.Timestamp;
            // The value is in milliseconds since 1970, e.g. one second after that start gives
            // 1000.
            this.Timestamp = TimeUtils.GetTimeSince1970InMilliseconds(evTimestamp);
            this.Timezone = TimeUtils.GetUtcTimezoneOffset(evTimestamp);
            this.SessionId = sessionId;

            // Entries are copied only when combined parameters exist; otherwise the dictionary is
            // empty. Either way CustomParameters is never null here, and later changes to the
            // event data do not reach this dictionary.
            if (eventData.Parameters.CountCombined > 0)
            {
                this.CustomParameters = new Dictionary<string, object>(eventData.Parameters.CombinedCustomParameterData);
            }
            else
            {
                this.CustomParameters = new Dictionary<string, object>();
            }
        }

        /// <summary>
        /// Gets or sets the timestamp (as milliseconds since 1970).
        /// </summary>
        [DataMember(Name = "ts")]
        public long Timestamp
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the timezone it was recorded on.
        /// </summary>
        [DataMember(Name = "tz")]
        public int Timezone
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the session Id (as in our generation of same).
        /// </summary>
        [DataMember(Name = "si")]
        public string SessionId
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the custom parameters for this event.
        /// </summary>
        [DataMember(Name = "tt")]
        public Dictionary<string, object> CustomParameters
        {
            get;
            set;
        }

        /// <summary>
        /// Deprecated and not used.
        /// </summary>
        [IgnoreDataMember]
        public bool IsTraced
        {
            get
            {
                // This always returns false.
                bool isTraced = false;

                return isTraced;
            }
        }

        /// <summary>
        /// Bare bones comparer function.
        /// </summary>
        /// <param name="other">Other object to compare to.</param>
        /// <returns>Difference.</returns>
        public int CompareTo(JSONAnalyticsEvent other)
        {
            // A null argument yields -1. Only Timestamp is compared, so events in the same
            // millisecond compare equal regardless of name or session, and List.Sort may reorder
            // them.
            int cmp = -1;

            if (other != null)
            {
                // just check the timestamp...
                cmp = this.Timestamp.CompareTo(other.Timestamp);
            }

            return cmp;
        }

        /// <summary>
        /// Gets a debugging friendly string representation of this object.
        /// </summary>
        /// <returns>String representation of the object.</returns>
        public override string ToString()
        {
            // The "d2" format pads the event type to two digits, e.g. 3 becomes "03".
            return string.Format("et: {0:d2}, sid: [{1}], sn: [{2}], en: [{3}]", this.EventType, this.SessionId, this.ScreenName, this.EventName);
        }
    }
}
