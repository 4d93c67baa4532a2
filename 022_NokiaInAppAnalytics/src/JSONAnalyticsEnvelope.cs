namespace Nokia.InAppAnalytics
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    using Nokia.InAppAnalytics.Internal.Logging;

    /// <summary>
    /// Second-level object in serialization of <see cref="JSONAnalytics"/>, the
    /// actual data that is sent to the processor.
    /// </summary>
    [DataContract]
    internal class JSONAnalyticsEnvelope : IComparable
    {
        /// <summary>
        /// Default constructor.
        /// </summary>
        public JSONAnalyticsEnvelope()
        {
            // Every member starts non-null, so CompareTo and ToString dereference them freely.
            // Deserialized instances skip this constructor and do not get that guarantee.
            this.Header = new JSONAnalyticsHeader();
            this.CommonFields = new JSONAnalyticsCommonFields();
            this.Events = new List<JSONAnalyticsEvent>();
            this.Counters = new List<JSONAnalyticsCounter>();
            this.CustomParameters = new Dictionary<string, object>();
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="source">Source object to copy.</param>
        public JSONAnalyticsEnvelope(JSONAnalyticsEnvelope source)
        {
            // Header and common fields are copied field by field, but the copy is otherwise
            // shallow. The lists and dictionary are new, yet they hold the same event, counter and
            // value objects, so incrementing a counter through the copy changes the source too. A
            // null source or a null member throws here.
            this.Header = new JSONAnalyticsHeader(source.Header);
            this.CommonFields = new JSONAnalyticsCommonFields(source.CommonFields);
            this.Events = new List<JSONAnalyticsEvent>(source.Events);
            this.Counters = new List<JSONAnalyticsCounter>(source.Counters);
            this.CustomParameters = new Dictionary<string, object>(source.CustomParameters);
        }

        /// <summary>
        /// Gets or sets the header.
        /// </summary>
        [DataMember(Name = "h")]
        public JSONAnalyticsHeader Header
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the common fields.
        /// </summary>
        [DataMember(Name = "c")]
        public JSONAnalyticsCommonFields CommonFields
        {
            get;
            set;
        }

        /// <summary>
        /// Gets the event objects recorded for the same session.
        /// </summary>
        [DataMember(Name = "b")]
        public List<JSONAnalyticsEvent> Events
        {
            get;
            set;
        }

        /// <summary>
        /// Gets the counters recorded along with session/generation.
        /// </summary>
        [DataMember(Name = "n")]
        public List<JSONAnalyticsCounter> Counters
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the custom parameters applicable for the whole session.
        /// </summary>
        [DataMember(Name = "tt")]
        public Dictionary<string, object> CustomParameters
        {
            get;
            set;
        }

        /// <summary>
        /// Bare bone comparator.
        /// </summary>
        /// <param name="obj">The object.</param>
        /// <returns>difference int.</returns>
        public int CompareTo(object obj)
        {
            var second = obj as JSONAnalyticsEnvelope;

            // A null or a foreign type returns 1 and logs a warning.
            if (second == null)
            {
                LoggingManager.Warn("other envelope is null");
                return 1; // always differ
            }

            int temp = 0;

            // The header is checked before the common fields, so a key or type mismatch decides
            // the result. Events, counters and custom parameters are ignored, so batches with
            // different contents can compare as 0.
            temp = this.Header.CompareTo(second.Header);

            if (temp != 0)
            {
                LoggingManager.Info(LogCategory.Json, "header mismatch...");
                return temp;
            }

            temp = this.CommonFields.CompareTo(second.CommonFields);

            if (temp != 0)
            {
                LoggingManager.Info(LogCategory.Json, "common field mismatch...");
                return temp;
            }

            return 0;
        }

        /// <summary>
        /// Override of the standard string conversion method for debug
        /// dumping.
        /// </summary>
        /// <returns>String conversion.</returns>
        public override string ToString()
        {
            // Only counts are printed, not contents. "CF" uses the common fields' ToString, which
            // shows RID and device id.
            string envToString = string.Format(
                    "Events: {0}, Counters: {1}, CF: {2}, CP: {3}, Key: {4}",
                    this.Events.Count,
                    this.Counters.Count,
                    this.CommonFields,
                    this.CustomParameters.Count,
                    this.Header.ApplicationKey);

            return envToString;
        }
    }
}
