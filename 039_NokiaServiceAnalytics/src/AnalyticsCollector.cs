namespace Nokia.Service.Analytics
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Windows.Navigation;
    using Nokia.Service.Analytics.EventNameFinders;
    using Nokia.Utilities.Phone.Application;
    using Nokia.Utilities.Phone.Navigation;

    /// <summary>
    /// Analytics collector
    /// </summary>
    public sealed class AnalyticsCollector : IAnalyticsCollector
    {
        /// <summary>
        /// The Analytics Recording Level key
        /// </summary>
        public const string AnalyticsRecordingLevelKey = "AnalyticsRecordingLevel";

        /// <summary>
        /// The collector starts with both levels, so an unset level never silently blocks Secondary
        /// events.
        /// </summary>
        private const LogLevel InitialiseRecordingLevel = LogLevel.Primary | LogLevel.Secondary;
        private readonly IAnalyticsEngineProvider _analyticsEngineProvider;
        private readonly IApplicationSettings _applicationSettings;
        private readonly INavigationModel _navigation;
        private readonly IList<string> _loggedLifetimeEvents = new List<string>();
        private IAnalyticsEngine _analyticsEngine;
        private LogLevel _recordingLevel;
        private string _lastViewName = "Loading"; // the screen Initialise starts the session on; 022 refuses an empty one

        /// <summary>
        /// Initializes a new instance of the <see cref="AnalyticsCollector" /> class.
        /// </summary>
        /// <param name="applicationSettings">The application settings store.</param>
        /// <param name="analyticsEngineProvider">The analytice engine provider.</param>
        /// <param name="navigation">The navigation.</param>
        /// <param name="applicationState">Provides methodology to detect Application state</param>
        public AnalyticsCollector(IApplicationSettings applicationSettings, IAnalyticsEngineProvider analyticsEngineProvider, INavigationModel navigation, IApplicationState applicationState)
        {
            if (applicationSettings == null)
            {
                throw new ArgumentNullException("applicationSettings");
            }

            this._applicationSettings = applicationSettings;

            if (analyticsEngineProvider == null)
            {
                throw new ArgumentNullException("analyticsEngineProvider");
            }

            this._analyticsEngineProvider = analyticsEngineProvider;

            if (navigation == null)
            {
                throw new ArgumentNullException("navigation");
            }

            this._navigation = navigation;

            if (applicationState == null)
            {
                throw new ArgumentNullException("applicationState");
            }

            // Lifecycle handlers are attached even when no recording level is stored, so an
            // activation can still build the engine later.
            applicationState.Activated += OnActivated;
            applicationState.Closing += OnClosing;
            applicationState.Deactivated += OnDeactivated;
        }

        /// <summary>
        /// Returns true if the Analytics engine has been initialised.
        /// </summary>
        public bool IsInitialised
        {
            get { return _analyticsEngine != null; }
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
                // Without an engine logging is reported as disabled, and the setter below does
                // nothing.
                return _analyticsEngine != null && this._analyticsEngine.LoggingEnabled;
            }

            set
            {
                if (_analyticsEngine != null)
                {
                    this._analyticsEngine.LoggingEnabled = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets the recording level.
        /// LogLevel.Primary (Primary feature logging) AND/OR LogLevel.Secondary (All other logging) or LogLevel.None to turn off logging.
        /// </summary>
        public LogLevel RecordingLevel
        {
            get { return _recordingLevel; }

            set
            {
                // The level is written to settings only when it changes; that stored key is what
                // lets BuildAnalyticsEngine create an engine on the next launch or activation.
                if (_recordingLevel != value)
                {
                    _recordingLevel = value;
                    _applicationSettings.Set<LogLevel>(AnalyticsRecordingLevelKey, _recordingLevel);
                }
            }
        }


        /// <summary>
        /// Initialises the analytics and application settings.
        /// </summary>
        /// <exception cref="System.InvalidOperationException">When the AnalyticsCollector is already initialised</exception>
        /// <remarks>This method is to be called from the Application's Launching event.</remarks>
        public void Initialise()
        {
            // Initialise may run once per collector; a second call throws even when nothing was
            // logged.
            if (_analyticsEngine != null)
            {
                throw new InvalidOperationException("AnalyticsCollector is already initialised");
            }

            // If no recording level has ever been stored, no engine is built and every logging
            // call stays a no-op.
            if (BuildAnalyticsEngine())
            {
                this._analyticsEngine.Launch("Loading");
            }
        }

        /// <summary>
        /// Log an analytics event to record GUI interactions.
        /// </summary>
        /// <param name="analyticsLogEvent">The analytics log event.</param>
        public void LogEvent(IAnalyticsLogEvent analyticsLogEvent)
        {
            if (_analyticsEngine == null)
            {
                return;
            }

            // Primary events ignore RecordingLevel, so they are sent even when the level is None.
            if (analyticsLogEvent.LogLevel == LogLevel.Primary)
            {
                this._analyticsEngine.LogEvent(analyticsLogEvent);
            }
            else
            {
                // Every flag of the event must be enabled, so with Secondary only, an event marked
                // Primary|Secondary is dropped.
                if ((RecordingLevel & analyticsLogEvent.LogLevel) == analyticsLogEvent.LogLevel)
                {
                    this._analyticsEngine.LogEvent(analyticsLogEvent);
                }
            }
        }

        /// <summary>
        /// Logs the navigation event.
        /// </summary>
        /// <param name="navigationUri">The navigation URI.</param>
        /// <param name="src">The src.</param>
        public void LogNavigationEvent(Uri navigationUri, string src)
        {
            DefaultUriHandler uriWrapper = new DefaultUriHandler(navigationUri);

            // Don't send external events through analytics
            if (uriWrapper.Path == "app://external/")
            {
                return;
            }

            string viewName = uriWrapper.ViewName;
            
            string eventName = "Unknown";
            // Four path segments give a classified event name, three give "Unclassified", and any
            // other count keeps "Unknown".
            if (uriWrapper.Folders != null && uriWrapper.Folders.Length == 4)
            {
                var eventNameFinder = EventNameFinderFactory.Create(viewName, uriWrapper.Folders, uriWrapper.Query);
                eventName = eventNameFinder.GetName();
            }
            else if (uriWrapper.Folders != null && uriWrapper.Folders.Length == 3)
            {
                eventName = "Unclassified";
            }

            // The view name is stored before the level check, so lifecycle calls always report the
            // last page, even when its event is filtered out.
            _lastViewName = viewName;

            var analyticsLogEvent = new AnalyticsLogEvent
            {
                LogLevel = LogLevel.Secondary,
                Type = EventTypes.ActivityEvent,
                ViewName = viewName,
                EventName = eventName,
            };

            if (!string.IsNullOrEmpty(uriWrapper.Query))
            {
                analyticsLogEvent.CustomProperties.Add("params", uriWrapper.Query);
            }

            if (!string.IsNullOrEmpty(src))
            {
                var fileName = Path.GetFileName(src);
                if (fileName != null)
                {
                    // The ".xaml" suffix is removed from the source file name, so
                    // "/Views/Home.xaml" gives "Home".
                    analyticsLogEvent.CustomProperties.Add("src", fileName.Split(new[]{".xaml"}, StringSplitOptions.None)[0]);
                }
            }

            LogEvent(analyticsLogEvent);
        }

        /// <summary>
        /// Logs a single analytics event for an application-lifetime to record GUI interactions
        /// This method will perform logging only when application is started initially or tombstoned
        /// Example: This method must be used every time the application resumes from tombstoning (runtime change) and not
        /// application launch (cold start). This way will assist with reducing amending of any moved events to whichever place the application resumes from
        /// </summary>
        /// <param name="analyticsLogEvent">The analytics log event.</param>
        public void LogSingleApplicationLifetimeEvent(IAnalyticsLogEvent analyticsLogEvent)
        {
            if (_analyticsEngine == null)
            {
                return;
            }

            // Events are deduplicated by name only, and unlike LogEvent the Primary level is
            // filtered too; the list lasts for the life of this collector.
            if (!_loggedLifetimeEvents.Contains(analyticsLogEvent.EventName) && (RecordingLevel & analyticsLogEvent.LogLevel) == analyticsLogEvent.LogLevel)
            {
                _analyticsEngine.LogEvent(analyticsLogEvent);
                // The name is recorded only after a send, so a filtered event may still be sent
                // later if the level changes.
                _loggedLifetimeEvents.Add(analyticsLogEvent.EventName);
            }
        }

        /// <summary>
        /// Builds the analytics engine and settings if storage is present.
        /// </summary>
        private bool BuildAnalyticsEngine()
        {
            // The stored recording level decides whether analytics runs at all; without it no
            // engine exists.
            if (_applicationSettings.Contains(AnalyticsRecordingLevelKey))
            {
                _analyticsEngine = _analyticsEngineProvider.Create();

                // The navigation handler is attached each time an engine is built.
                _navigation.Navigated += OnNavigated;

                _recordingLevel = _applicationSettings.Get<LogLevel>(AnalyticsRecordingLevelKey);
                return true;
            }
            return false;
        }


        private void OnActivated(object sender, ApplicationStateActivateEventArgs e)
        {
            if (_analyticsEngine == null)
            {
                // If the analytics engine preferences are present create the analytics engine
                if (BuildAnalyticsEngine())
                {
                    this._analyticsEngine.Activate(this._lastViewName, e.WasTombstoned);
                }
            }
            else
            {
                this._analyticsEngine.Activate(this._lastViewName, e.WasTombstoned);
            }
        }

        private void OnClosing()
        {    
            if (_analyticsEngine == null)
            {
                return;
            }

            this._analyticsEngine.Close(this._lastViewName);
        }

        private void OnDeactivated()
        {
            if (_analyticsEngine == null)
            {
                return;
            }

            this._analyticsEngine.Deactivate(this._lastViewName);
        }

        private void OnNavigated(object sender, NavigationEventArgs e)
        {
            var source = (string)null;

            // This code is just to allow tracking of the trigger that caused a page to navigate.
            // It has been  is 'wrapped' in a try catch as the underlying state of the navigation stack
            // cannot always be relied on.
            try
            {
                var navigationService = sender as NavigationService;
                if (navigationService != null)
                {
                    var backEntry = navigationService.BackStack.FirstOrDefault();
                    if (backEntry != null)
                    {
                        // The first back-stack entry is taken as the page that triggered this
                        // navigation.
                        source = backEntry.Source.OriginalString;
                    }

                    // Back navigation overrides the back-stack source with the literal "back".
                    if (e.NavigationMode == NavigationMode.Back)
                    {
                        source = "back";
                    }
                }
            }
            catch
            {
                // Any failure reading the back stack logs the navigation with no source rather
                // than dropping it.
                source = null;
            }

            LogNavigationEvent(e.Uri, source);
        }
    }
}
