namespace Nokia.Service.Analytics
{
    using System;
    using Nokia.Utilities.Culture;
    using Nokia.Utilities.Phone.Device;

    /// <summary>
    /// The analytics engine provider
    /// </summary>
    [CoverageExclude]
    public sealed class AnalyticsEngineProvider : IAnalyticsEngineProvider
    {
        private readonly IAnalyticsCollectorSettings _analyticsCollectorSettings;
        private readonly IApplicationCulture _applicationCulture;
        private readonly IDeviceIdentifiers _deviceIdentifiers;

        /// <summary>
        /// Initializes a new instance of the <see cref="AnalyticsEngineProvider" /> class.
        /// </summary>
        /// <param name="analyticsCollectorSettings">The analytics collector settings.</param>
        /// <param name="deviceIdentifiers">The device identifiers.</param>
        /// <param name="applicationCulture">The application culture.</param>
        public AnalyticsEngineProvider(IAnalyticsCollectorSettings analyticsCollectorSettings, IDeviceIdentifiers deviceIdentifiers, IApplicationCulture applicationCulture)
        {
            // All three dependencies are checked here, so Create never passes null to the
            // AnalyticsEngine constructor, which would throw.
            if (analyticsCollectorSettings == null)
            {
                throw new ArgumentNullException("analyticsCollectorSettings");
            }

            _analyticsCollectorSettings = analyticsCollectorSettings;

            if (deviceIdentifiers == null)
            {
                throw new ArgumentNullException("deviceIdentifiers");
            }

            _deviceIdentifiers = deviceIdentifiers;

            if (applicationCulture == null)
            {
                throw new ArgumentNullException("applicationCulture");
            }

            _applicationCulture = applicationCulture;
        }

        /// <summary>
        /// Creates a new <see cref="IAnalyticsEngine" />
        /// </summary>
        /// <returns> New analytics engine </returns>
        public IAnalyticsEngine Create()
        {
            // Every call returns a new engine; the collector calls it only while it holds no
            // engine.
            return new AnalyticsEngine(_analyticsCollectorSettings, _deviceIdentifiers, _applicationCulture);
        }
    }
}
