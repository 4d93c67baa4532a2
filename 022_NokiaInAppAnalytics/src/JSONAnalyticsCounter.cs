namespace Nokia.InAppAnalytics
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// Counter data object mapping for Json-file.
    /// </summary>
    [DataContract]
    internal class JSONAnalyticsCounter : JSONAnalyticsCoreItem
    {
        /// <summary>
        /// Default constructor.
        /// </summary>
        public JSONAnalyticsCounter()
            : base()
        {
        }

        /// <summary>
        /// Constructor with parameters.
        /// </summary>
        /// <param name="eventType">Simplified event type.</param>
        /// <param name="screenName">Name of the screen for given event.</param>
        /// <param name="eventName">Name of the event.</param>
        public JSONAnalyticsCounter(int eventType, string screenName, string eventName)
            : this(eventType, screenName, eventName, 0)
        {
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="source">Source object to copy.</param>
        public JSONAnalyticsCounter(JSONAnalyticsCounter source)
            : this(source.EventType, source.ScreenName, source.EventName, source.Count)
        {
        }

        /// <summary>
        /// Constructor with complete set of parameters.
        /// </summary>
        /// <param name="eventType">Event type.</param>
        /// <param name="screenName">Name of the screen.</param>
        /// <param name="eventName">Name of the event.</param>
        /// <param name="count">Initial count.</param>
        public JSONAnalyticsCounter(int eventType, string screenName, string eventName, int count)
            : base(eventType, screenName, eventName)
        {
            // Any int is stored as given, including zero and negatives. The three-argument
            // constructor passes 0, and the copy constructor passes the source's Count.
            this.Count = count;
        }

        /// <summary>
        /// Bumps the event count by one.
        /// </summary>
        internal void Increment()
        {
            // This is unchecked by default, so at int.MaxValue the count wraps to int.MinValue
            // rather than throwing.
            this.Count++;
        }

        /// <summary>
        /// Gets or sets the count.
        /// </summary>
        [DataMember(Name = "cnt")]
        public int Count
        {
            get;
            set;
        }

        /// <summary>
        /// String conversion for debug purposes.
        /// </summary>
        /// <returns>String conversion.</returns>
        public override string ToString()
        {
            // Count is not part of the debug text; only the base item's representation is
            // returned.
            return base.ToString();
        }
    }
}
