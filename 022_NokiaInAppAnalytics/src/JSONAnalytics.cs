namespace Nokia.InAppAnalytics
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    using Microsoft.Phone.Info;
    using Nokia.InAppAnalytics.Internal.Common;
    using Nokia.InAppAnalytics.Internal.Serialization;

    /// <summary>
    /// Envelope object for the final Json-file representing
    /// current contents of a 'batch': e.g. for flushed session
    /// this object contains all of the Events and Counters for it.
    /// Behaviour is very similar to <see cref="JSONAnalyticsEnvelope"/>
    /// which is basically one part of this object directly
    /// mapped to the .json file.
    /// </summary>
    [DataContract]
    internal class JSONAnalytics : IComparable
    {
        /// <summary>
        /// Contains list of files that this object contains.
        /// </summary>
        private List<string> sourceFiles;

        /// <summary>
        /// Default constructor.
        /// </summary>
        public JSONAnalytics()
        {
            // Both members start non-null, so SeedCommonProperties, CompareTo and serialization
            // can use Envelope.CommonFields without a null check.
            this.Envelope = new JSONAnalyticsEnvelope();
            this.SourceFiles = new List<string>();
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="source">Source object to copy.</param>
        public JSONAnalytics(JSONAnalytics source)
        {
            // This constructor never throws. If source or its envelope is null, or the envelope
            // copy fails, the copy gets a fresh empty envelope instead.
            try
            {
                this.Envelope = new JSONAnalyticsEnvelope(source.Envelope);
            }
            catch (Exception)
            {
                this.Envelope = new JSONAnalyticsEnvelope();
            }

            // The source-file list is copied in its own try, so a failed envelope copy still keeps
            // the file names. A null source gives an empty list. The new list is independent, so
            // adding files to the copy leaves the source unchanged.
            try
            {
                this.SourceFiles = new List<string>(source.SourceFiles);
            }
            catch (Exception)
            {
                this.SourceFiles = new List<string>();
            }
        }

        /// <summary>
        /// Gets the envelope contents for the request - itself.
        /// Used for compatibility with older one-part envelope
        /// and newer two parts.
        /// </summary>
        [DataMember(Name = "e")]
        public JSONAnalyticsEnvelope Envelope
        {
            get;
            set;
        }

        /// <summary>
        /// Gets the list of source files represented by this object.
        /// For serialization this object represents the root object and
        /// thus must ignore the member!
        /// </summary>
        [IgnoreDataMember]
        public List<string> SourceFiles
        {
            get
            {
                // The list is recreated on demand because it may be null: after a null was
                // assigned, or after deserialization, which skips constructors and never fills
                // this ignored member. The getter therefore never returns null.
                return this.sourceFiles ?? (this.sourceFiles = new List<string>());
            }

            set
            {
                this.sourceFiles = value;
            }
        }

        /// <summary>
        /// Fills in the common fields describing the API, device and platform.
        /// </summary>
        public void SeedCommonProperties()
        {
            this.Envelope.CommonFields.ApiVersion = Common.GetAssemblyVersionString();
            // Manufacturer and device name are joined by a single space, e.g. "A" and "B" give "A
            // B".
            this.Envelope.CommonFields.DeviceType = DeviceStatus.DeviceManufacturer + " " + DeviceStatus.DeviceName;
            this.Envelope.CommonFields.PlatformName = "WP";
            this.Envelope.CommonFields.PlatformVersion = Environment.OSVersion.Version.ToString();
        }

        /// <summary>
        /// Serializes the contents of an <see cref="JSONAnalytics"/> object
        /// into a Json-string.
        /// </summary>
        /// <param name="sourceObject">Object to be serialized.</param>
        /// <returns>Json-representation of the object.</returns>
        public static string JSONAnalyticsToString(JSONAnalytics sourceObject)
        {
            return NACSerializerFactory.JsonSerializer.Serialize(sourceObject);
        }

        /// <summary>
        /// Bare bone comparator.
        /// </summary>
        /// <param name="obj">The object.</param>
        /// <returns>difference int.</returns>
        public int CompareTo(object obj)
        {
            var second = obj as JSONAnalytics;

            // A null or a non-JSONAnalytics argument returns 1, so it is never treated as equal.
            if (second == null)
            {
                return 1; // always differ
            }

            // Only the envelope's header and common fields decide equality. Source files, events
            // and counters are not compared, so batches with different contents can still compare
            // as 0.
            return this.Envelope.CompareTo(second.Envelope);
        }
    }
}
