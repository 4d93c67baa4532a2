namespace Nokia.Analytics
{
    /// <summary>
    /// The part of AnalyticsInitializationData that only this version of the library uses; the
    /// class itself is built from 022's AnalyticsInitializationData.cs (see the csproj).
    /// </summary>
    public partial class AnalyticsInitializationData
    {
        /// <summary>
        /// Creates a new instance from custom parameters and the client's telephony properties
        /// (their MCC and MNC strings are copied; none are set when it is null).
        /// </summary>
        public AnalyticsInitializationData(AnalyticsCustomParameters parameters, AnalyticsTelephonyProperties telephonyProperties)
            : this(parameters,
                   telephonyProperties == null ? null : telephonyProperties.HomeMcc,
                   telephonyProperties == null ? null : telephonyProperties.HomeMnc,
                   telephonyProperties == null ? null : telephonyProperties.CellMcc,
                   telephonyProperties == null ? null : telephonyProperties.CellMnc)
        {
        }
    }
}
