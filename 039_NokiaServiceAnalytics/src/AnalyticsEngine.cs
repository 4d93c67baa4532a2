namespace Nokia.Service.Analytics
{
    using System;
    using System.Collections.Generic;
    using Microsoft.Phone.Shell;
    using Nokia.InAppAnalytics;
    using Nokia.Utilities.Culture;
    using Nokia.Utilities.Phone.Device;

    /// <summary>
    /// Provides an interface to the Nokia InAppAnalytics
    /// </summary>
    [CoverageExclude]
    internal sealed class AnalyticsEngine : IAnalyticsEngine
    {
        private const string ImeiKey = "IMEI";
        private const string TerritoryKey = "Territory";
        private const string ClientName = "Nokia.Service.Analytics";
        private readonly IApplicationCulture _applicationCulture;
        private readonly IDeviceIdentifiers _deviceIdentifiers;
        private readonly IAnalyticsCollectorSettings _settings;
        private Analytics _analytics;
        private bool _languageSet;


        /// <summary>
        /// Initializes a new instance of the <see cref="AnalyticsEngine" /> class.
        /// </summary>
        /// <param name="settings">The settings.</param>
        /// <param name="deviceIdentifiers">The device identifiers.</param>
        /// <param name="applicationCulture">The application culture.</param>
        public AnalyticsEngine(IAnalyticsCollectorSettings settings, IDeviceIdentifiers deviceIdentifiers, IApplicationCulture applicationCulture)
        {
            if (settings == null)
            {
                throw new ArgumentNullException("settings");
            }

            _settings = settings;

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
        /// The library's instance for this application's key and version (one per key, name and version).
        /// </summary>
        private Analytics Client
        {
            get { return Analytics.Instance(_settings.Key, ClientName, _settings.Version); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether event logging is enabled.
        /// </summary>
        /// <value>
        ///   <c>true</c> if event logging is enabled; otherwise, <c>false</c>.
        /// </value>
        public bool LoggingEnabled
        {
            get
            {
                return Client.LoggingEnabled;
            }

            set
            {
                Client.LoggingEnabled = value;
            }
        }

        /// <summary>
        /// Activates the specified screen.
        /// </summary>
        /// <param name="screen">The screen.</param>
        /// <param name="wasTombstoned">if set to <c>true</c> [was tombstoned].</param>
        public void Activate(string screen, bool wasTombstoned)
        {
            // State saved by Deactivate is read back only after tombstoning; otherwise the
            // existing instance, if any, is reused.
            if (wasTombstoned && PhoneApplicationService.Current.State.ContainsKey("Analytics"))
            {
                // The "as" cast leaves the field null if the stored value is not an Analytics, and
                // the activate step below is then skipped.
                this._analytics = PhoneApplicationService.Current.State["Analytics"] as Analytics;
            }

            // Activate does nothing until Launch or a restored state has supplied an instance.
            if (this._analytics != null)
            {
                Analytics.Activate(screen);
            }
        }

        /// <summary>
        /// Closes the specified last view name.
        /// </summary>
        /// <param name="lastViewName">Name of the last view.</param>
        public void Close(string lastViewName)
        {
            if (this._analytics != null)
            {
                // Stop is sent once for the last view, and the field is cleared so a second Close,
                // or a later Activate without tombstoned state, does nothing.
                this._analytics.Stop(lastViewName);
                this._analytics = null;
            }
        }

        /// <summary>
        /// Deactivates the specified screen.
        /// </summary>
        /// <param name="screen">The screen.</param>
        public void Deactivate(string screen)
        {
            // Exceptions are swallowed, so suspending the app never fails here. When Launch never
            // ran, the stored state is null and a later Activate restores nothing.
            try
            {
                Analytics.Deactivate(screen);
                // The instance is stored under the same "Analytics" key that Activate reads after
                // tombstoning.
                PhoneApplicationService.Current.State["Analytics"] = this._analytics;
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// Launches the specified screen name.
        /// </summary>
        /// <param name="screenName">Name of the screen.</param>
        public void Launch(string screenName)
        {
            // IMEI and territory are added only when non-empty, so the dictionary may reach
            // Initialize empty.
            Dictionary<string, string> customProperties = new Dictionary<string, string>();
            if (!String.IsNullOrEmpty(_deviceIdentifiers.Imei))
            {
                customProperties[ImeiKey] = _deviceIdentifiers.Imei;
            }

            if (!String.IsNullOrEmpty(_applicationCulture.Territory))
            {
                customProperties[TerritoryKey] = _applicationCulture.Territory;
            }

            string mnc = _deviceIdentifiers.Mnc;
            string mcc = _deviceIdentifiers.Mcc;
            string networkProviderMnc = _deviceIdentifiers.NetworkMnc;
            string networkProviderMcc = _deviceIdentifiers.NetworkMcc;


            this._analytics = Client;
            // Initialize takes MCC before MNC, the reverse of the order the values are read above.
            this._analytics.Initialize(customProperties, mcc, mnc, networkProviderMcc, networkProviderMnc);
            // Launch must run before LogEvent, Close or Deactivate can reach the analytics
            // instance.
            this._analytics.Start(screenName, null);
        }

        /// <summary>
        /// Logs an event.
        /// </summary>
        /// <param name="analyticsLogEvent">The analytics log event.</param>
        public void LogEvent(IAnalyticsLogEvent analyticsLogEvent)
        {
            if (this._analytics == null)
            {
                return;
            }

            // The application language is set once per engine, on the first logged event rather
            // than at launch.
            if (!_languageSet)
            {
                _languageSet = true;
                Analytics.ApplicationLanguage = _applicationCulture.Language;
            }

            // The event type is converted by Parse, so every EventTypes name must exist in
            // Analytics.EventTypes.
            Analytics.EventTypes eventType = (Analytics.EventTypes)Enum.Parse(typeof(Analytics.EventTypes), analyticsLogEvent.Type.ToString());
            this._analytics.LogEvent(eventType, analyticsLogEvent.ViewName, analyticsLogEvent.EventName, analyticsLogEvent.CustomProperties);
        }
    }
}
