namespace Nokia.DeviceHub.Common.Analytics
{
    using Nokia.Analytics;

    /// <summary>
    /// sets up NAC in non-debug mode, using real NAC keys
    /// </summary>
    /// <seealso cref="DeviceHubAnalytics"/>
    public class DeviceHubAnalyticsRelease : DeviceHubAnalytics
    {
        /// <summary>
        /// Key passed to the base constructor for release builds.
        /// </summary>
        private const string DeviceHubReleaseKey = "YOUR_NAC_RELEASE_APP_KEY";   // DeviceHub release

        /// <summary>
        /// Build an analytics object for release version.
        /// </summary>
        /// <param name="version">incriments when required by NAC.</param>
        public DeviceHubAnalyticsRelease(string version) : base(version, DeviceHubReleaseKey)
        {
            this.StartParams = new AnalyticsCustomParameters();
            // Tags every session from this instance as release.
            this.StartParams.Add("Release", true);
        }
    }
}
