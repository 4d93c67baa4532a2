namespace Nokia.Analytics
{
    /// <summary>
    /// The part of AnalyticsAsyncStartData that only this version of the library uses; the class
    /// itself is built from 022's AnalyticsStartData.cs (see the csproj).
    /// </summary>
    internal partial class AnalyticsAsyncStartData
    {
        private bool overrideScreenAndEventNameIfOptedOut = true;

        /// <summary>
        /// Whether the session start is renamed "primaryUsage" while only primary data may be
        /// collected (true unless the library's own consent reporting turns it off).
        /// </summary>
        public bool OverrideScreenAndEventNameIfOptedOut
        {
            get { return this.overrideScreenAndEventNameIfOptedOut; }
            set { this.overrideScreenAndEventNameIfOptedOut = value; }
        }
    }
}
