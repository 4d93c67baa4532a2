using Nokia.InAppAnalytics.Internal.Enums;

namespace Nokia.InAppAnalytics
{
    /// <summary>
    /// Client data passed on application initialization.
    /// </summary>
    public partial class AnalyticsInitializationData
    {
        /// <summary>
        /// Creates a new instance of <c>AnalyticsInitializationData</c> using optional parameters.
        /// If no <c>AnalyticsCustomParameters</c> are given, <c>Parameters</c> will still be initialized with an empty instance.
        /// </summary>
        /// <param name="parameters">An optional set of custom parameters provided by the client.</param>
        /// <param name="homeMcc">An optional home MCC.</param>
        /// <param name="homeMnc">An optional home MNC.</param>
        /// <param name="cellMcc">An optional cell MCC.</param>
        /// <param name="cellMnc">An optional cell MNC.</param>
        public AnalyticsInitializationData(AnalyticsCustomParameters parameters = null, string homeMcc = null, string homeMnc = null, string cellMcc = null, string cellMnc = null)
        {
            // Create telephony properties. These will be set to null until the telephony strings have been validated.
            this.TelephonyProperties = new AnalyticsTelephonyProperties(homeMcc, homeMnc, cellMcc, cellMnc);

            // Create an instance for parameters. If none are given, one will still be initialized.
            this.Parameters = new AnalyticsCustomParameters();

            // Only the client parameters are copied, through validation; the given instance itself
            // is not kept, and internal parameters are never carried over.
            if (parameters != null)
            {
                // Append all custom parameters of client type.
                this.Parameters.AppendData(parameters.ClientCustomParameterData, CustomParameterType.Client);
            }
        }

        /// <summary>
        /// Custom parameters that the client wishes to log in initializing telemetry.
        /// </summary>
        public AnalyticsCustomParameters Parameters { get; set; }

        /// <summary>
        /// 3GPP home/visited MCC and MNC, cell MCC and MNC strings. Attributes set on TelephonyProperties are set to null
        /// if the received telephony values are not available (parsed from strings).
        /// </summary>
        public AnalyticsTelephonyProperties TelephonyProperties { get; set; }
    }
}
