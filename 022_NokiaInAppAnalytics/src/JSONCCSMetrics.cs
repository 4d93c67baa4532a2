using System;
using System.Runtime.Serialization;
using Nokia.InAppAnalytics.Internal;

namespace Nokia.InAppAnalytics
{
    /// <summary>
    /// Concourse configuration string to enable/disable certain metrics functionality for Analytics Client. Default (null) values will signify default settings.
    /// </summary>
	[DataContract]
    internal class JSONCCSMetrics
    {
		/// <summary>
        /// Default constructor
        /// </summary>
		public JSONCCSMetrics()
		{
			// Null means no setting was received for that metric kind, so the default applies;
			// DefaultInstance supplies all three as true.
			this.CommunicationMetricsEnabled = null;
			this.DataManagementMetricsEnabled = null;
			this.ErrorMetricsEnabled = null;
		}
		
        /// <summary>
        /// Full constructor
        /// </summary>
        /// <param name="communication">Enable/Disable communication metrics</param>
        /// <param name="data">Enable/Disable data management metrics</param>
        /// <param name="error">Enable/Disable error metrics</param>
        public JSONCCSMetrics(bool? communication, bool? data, bool? error)
        {
            this.CommunicationMetricsEnabled = communication;
            this.DataManagementMetricsEnabled = data;
            this.ErrorMetricsEnabled = error;
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="other">Object to copy.</param>
        public JSONCCSMetrics(JSONCCSMetrics other)
        {
            // A null source leaves all three switches null, giving the same result as the default
            // constructor instead of throwing.
            if(other != null)
            {
                this.CommunicationMetricsEnabled = other.CommunicationMetricsEnabled;
                this.DataManagementMetricsEnabled = other.DataManagementMetricsEnabled;
                this.ErrorMetricsEnabled = other.ErrorMetricsEnabled;
            }
        }

        /// <summary>
        /// Communication metrics control.
        /// </summary>
        [DataMember(Name = "aac.metrics.communication")]
        public bool? CommunicationMetricsEnabled { get; set; }

        /// <summary>
        /// Data Management metrics control.
        /// </summary>
		[DataMember(Name = "aac.metrics.data.management")]
        public bool? DataManagementMetricsEnabled { get; set; }

        /// <summary>
        /// Error metrics control.
        /// </summary>
		[DataMember(Name = "aac.metrics.error")]
        public bool? ErrorMetricsEnabled { get; set; }

        /// <summary>
        /// Server-side default value.
        /// </summary>
        [IgnoreDataMember]
        public static JSONCCSMetrics DefaultInstance
        {
            // Each read builds a new instance, so a caller that changes the returned object never
            // alters the defaults seen by others.
            get {
                return new JSONCCSMetrics(true, true, true);
            }
        }

    }
}
