namespace Nokia.InAppAnalytics
{
    using System;
    using System.Runtime.Serialization;
    using Nokia.InAppAnalytics.Internal.Logging;

    /// <summary>
    /// Envelope object's header contents.
    /// </summary>
    [DataContract]
    internal class JSONAnalyticsHeader : IComparable
    {
        /// <summary>
        /// Default constructor.
        /// </summary>
        public JSONAnalyticsHeader()
        {
            // Both keys start as "" rather than null. IsRequired makes deserialization fail when
            // "ak" or "at" is absent from the JSON.
            this.ApplicationKey = string.Empty;
            this.ApplicationType = string.Empty;
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="source">Source object to copy.</param>
        public JSONAnalyticsHeader(JSONAnalyticsHeader source)
        {
            this.ApplicationKey = source.ApplicationKey;
            this.ApplicationType = source.ApplicationType;
        }

        /// <summary>
        /// Application-id / key to include in the batch.
        /// </summary>
        [DataMember(Name = "ak", IsRequired = true)]
        public string ApplicationKey
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the application type.
        /// </summary>
        [DataMember(Name = "at", IsRequired = true)]
        public string ApplicationType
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
            var second = obj as JSONAnalyticsHeader;

            // A null or a foreign type returns -1 here, whereas the other comparators return 1.
            // Either way the result is non-zero.
            if (second == null)
            {
                return -1; // always differ
            }

            int temp = 0;

            // This comparison is culture-sensitive and case-sensitive, unlike the common fields.
            // Keys differing only in letter case therefore do not match.
            temp = string.Compare(this.ApplicationKey, second.ApplicationKey);

            if (temp != 0)
            {
                LoggingManager.Info(LogCategory.Json, "app key mismatch... {0} vs {1}", this.ApplicationKey, second.ApplicationKey);
                return temp;
            }

            temp = string.Compare(this.ApplicationType, second.ApplicationType);

            if (temp != 0)
            {
                LoggingManager.Info(LogCategory.Json, "app type mismatch... {0} vs {1}", this.ApplicationType, second.ApplicationType);
                return temp;
            }

            return 0;
        }

        /// <summary>
        /// Gets a debugging friendly string representation of this object.
        /// </summary>
        /// <returns>String representation of the object.</returns>
        public override string ToString()
        {
            return string.Format(
                    "Key: {0}, Type: {1}",
                    this.ApplicationKey,
                    this.ApplicationType);
        }
    }
}
