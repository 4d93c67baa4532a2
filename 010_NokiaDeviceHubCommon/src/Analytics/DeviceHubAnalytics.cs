namespace Nokia.DeviceHub.Common.Analytics
{
    using System;
    using System.Collections.Generic;
    using Microsoft.Phone.Info;
    using Nokia.Analytics;

    /// <summary>
    /// specialize pattern for analytics as defined by NAC
    /// </summary>
    /// <remarks>
    /// design intentions:
    /// 1. Decouple the DeviceHub from the NAC implementation via interfaces
    /// 2. Fail silently but verbosely for release builds, fail loudly in debug
    /// 3. Automatically catch exceptions thrown by the SDK where possible
    ///    to prevent accidental crashes
    /// </remarks>
    /// <seealso cref="IDeviceHubAnalytics"/>
    public abstract class DeviceHubAnalytics : IDeviceHubAnalyticsAdmin, IDeviceHubAnalytics, IDeviceHubAnalyticsConfigure
    {
        // bundle size as defined by NAC
        private const int MinBundleSize = 5; // minimum bundle is 5 NAC events

        // NAC session related fields
        private DeviceHubAnalyticsProxy analyticsProxy;

        // These two strings are supplied by derived classes through the constructor
        private string applicationKey;
        /// <summary>
        /// Replaced by the constructor argument, so this default is only seen before the
        /// constructor body runs.
        /// </summary>
        private string version = "1.0.0.0";

        // this flag is set with BeginSending is called before the analytics handler
        // is constructed is completed.  It is used to make BeginSending() be last
        // call in the NAC API usage pattern
        private bool beginSendingQueued = false;

        /// <summary>
        /// The application key and version are stored here and then passed to
        /// AnalyticsHandle.BeginGetInstanceAsync every time a new proxy is built.
        /// </summary>
        public DeviceHubAnalytics(string inVersion, string appKey)
        {
            this.applicationKey = appKey;
            // Events logged before any EnterScreen call are reported against the Init screen.
            this.ScreenName = Keywords.InitScreenName;
            this.version = inVersion;
        }

        #region Interface for inherited classes

        /// <summary>
        /// Gets or sets the current screen name, which is the word or phrase
        /// that represents the current screen: usually what is displayed at
        /// the top of the screen.
        /// </summary>
        public string ScreenName { get; set; }

        /// <summary>
        /// Gets a value indicating whether the NAC code has already been
        /// constructed and is ready to use.  This flag is set in the called
        /// AnalyticsProxyHandleConstructionNotification
        /// </summary>
        public bool Ready { get; private set; }

        /// <summary>
        /// handle to the NAC constructed when BeginGetInstanceAsync called
        /// sometime in the future, construction asynchronously completes,
        /// when the NAC instance is ready to be sent or recieved
        /// </summary>
        protected AnalyticsHandle Handle { get; set; }

        /// <summary>
        /// optional custom parameters sent with the Start() call
        /// </summary>
        protected AnalyticsCustomParameters StartParams { get; set; }

        #endregion

        #region IDeviceHubAnalyticsAdmin interface implemented in base class

        /// <summary>
        /// signals NAC the application has launched.  Not called again if
        /// application exist and comes back.
        /// </summary>
        /// <param name="languageCode">device language, such as "EN"</param>
        public virtual void Initialize(string languageCode)
        {
            // This builds a new proxy and starts asynchronous handle construction. Start is called
            // on the proxy straight away, without waiting for Ready.
            this.RefreshInstance(MinBundleSize, languageCode);
            this.analyticsProxy.Start(ScreenName, StartParams);
        }

        /// <summary>
        /// Saves screen entered so app can signal NAC event when backing into
        /// this screen later
        /// </summary>
        /// <param name="screenName">user friendly screen name</param>
        public virtual void EnterScreen(string screenName)
        {
            // The screen is stored before logging, so the EnterPage event is reported against the
            // new screen.
            ScreenName = screenName;

            this.LogUserActivity(Keywords.EnterScreen, null);
        }

        /// <summary>
        /// HandleAppActivated called when entering back into application from
        /// tombstone.  In this case Initialize() will not be called.
        /// </summary>
        public virtual void HandleAppActivated(string languageCode)
        {
            // Activate runs before a new proxy is built, using the screen saved before
            // deactivation. The previous proxy is replaced, not reused.
            AnalyticsHandle.Activate(ScreenName);
            this.RefreshInstance(MinBundleSize, languageCode);
        }

        /// <summary>
        /// HandleAppDeactivated called when going into tombport or about to
        /// close
        /// </summary>
        public virtual void HandleAppDeactivated()
        {
            // Only the static handle API is called here. The proxy and the Ready flag are left as
            // they are, so logging still goes to the old proxy until HandleAppActivated replaces
            // it.
            AnalyticsHandle.Deactivate(ScreenName);
        }

        /// <summary>
        /// called to deconstruct, flush or otherwised tell NAC the app is
        /// shutting down.  Write peak and current memory and signal
        /// NAC the app is going away.
        /// </summary>
        public virtual void HandleAppClosing()
        {
            //// there is nothing to do if the proxy was not created
            if (this.analyticsProxy != null)
            {
                // This local hides Keywords.Exit. Both hold the same text, so the two must be kept
                // in step.
                const string Exit = "Exit";
                AnalyticsCustomParameters customParm = new AnalyticsCustomParameters();
                // DeviceExtendedProperties.GetValue returns an object, which is converted to a
                // string because custom parameters are added as strings here.
                customParm.Add(Keywords.PeakMemory, DeviceExtendedProperties.GetValue(Keywords.ApplicationPeakMemoryUsage).ToString());
                customParm.Add(Keywords.CurrentMemory, DeviceExtendedProperties.GetValue(Keywords.ApplicationCurrentMemoryUsage).ToString());
                // Only ArgumentException is caught, so Stop still runs after a rejected event. Any
                // other exception stops the method before Stop runs and before Ready is cleared.
                try
                {
                    this.analyticsProxy.LogUserActivity(ScreenName, Exit, customParm);
                }
                catch (ArgumentException e)
                {
                    Tracer.Trace("[NAC] Error logging event " + e);
                }

                this.analyticsProxy.Stop(this.ScreenName);
            }

            // Ready is cleared even when no proxy was ever created.
            this.Ready = false;
        }

        /// <summary>
        /// called when logging a user friendly event such as Lumia 8155 post
        /// visible selected or filter applied
        /// </summary>
        /// <param name="eventName">event name to log</param>
        /// <param name="eventToLogDictionary">custom parameters</param>
        public virtual void LogUserActivity(string eventName, Dictionary<string, string> eventToLogDictionary)
        {
            // Before Initialize or HandleAppActivated has built a proxy, the event is dropped
            // without any trace output.
            if (this.analyticsProxy != null)
            {
                this.LogNAC(this.analyticsProxy.LogUserActivity, this.ScreenName, eventName, eventToLogDictionary);
            }
        }

        /// <summary>
        /// called to log a programmer generated error or warning.  It is
        /// not intended to be used by users.
        /// </summary>
        /// <param name="eventName">error event name</param>
        /// <param name="eventToLogDictionary">custom parameters</param>
        public virtual void LogError(string eventName, Dictionary<string, string> eventToLogDictionary)
        {
            if (this.analyticsProxy != null)
            {
                this.LogNAC(this.analyticsProxy.LogError, this.ScreenName, eventName, eventToLogDictionary);
            }
        }

        /// <summary>
        /// called when logging a user friendly event such as Lumia 8155 post
        /// visible selected or filter applied.  This differs from
        /// LogUserActivity only the associated screen is not required.
        /// </summary>
        /// <param name="eventName">event name to log</param>
        /// <param name="eventToLogDictionary">custom parameters</param>
        public virtual void LogDomainActivity(string eventName, Dictionary<string, string> eventToLogDictionary)
        {
            if (this.analyticsProxy != null)
            {
                // parameters for NAC
                this.LogNAC(this.analyticsProxy.LogDomainActivity, this.ScreenName, eventName, eventToLogDictionary);
            }
        }

        #endregion

        #region IDeviceHubAnalyticsConfigure interface implemented in base class

        /// <summary>
        /// as specified in NAC API, use this to tell NAC to send any remaining
        /// events as late as possible.  This is usually in Application_Closing
        /// and in OOB event, before Close()
        /// </summary>
        public virtual void BeginSending()
        {
            // When a handle already exists, it sends what is cached now.
            if (this.Handle != null)
            {
                this.Handle.BeginSending();
                return;
            }

            // With no handle yet, the request is queued. The construction callback replays it once
            // the handle arrives.
            this.beginSendingQueued = true;
            Tracer.Trace("Error: [NAC], could not begin sending, handle was null.");
        }

        #endregion

        #region protected methods

        /// <summary>
        /// convert a dictionary to custom NAC parameters
        /// </summary>
        /// <param name="dictionary">Dictionary of custom parameters</param>
        /// <returns>Custom NAC parameters object</returns>
        protected AnalyticsCustomParameters ConvertToAnalyticsParams(IDictionary<string, string> dictionary)
        {
            // A null dictionary gives null parameters, not an empty set.
            AnalyticsCustomParameters nacCustomParams = null;
            if (dictionary != null)
            {
                nacCustomParams = new AnalyticsCustomParameters();
                // Entries with a null, empty or whitespace value are dropped. For example,
                // {"a":"x","b":" "} sends only a=x.
                foreach (var pair in dictionary)
                {
                    // NOTE: passing whitespace will crash, so filter the call
                    if (!string.IsNullOrWhiteSpace(pair.Value))
                    {
                        nacCustomParams.Add(pair.Key, pair.Value);
                    }
                }
            }

            return nacCustomParams;
        }

        /// <summary>
        /// This is not connected in this class. RefreshInstance subscribes it to the proxy's
        /// HandleConstructionNotification, so it runs once per refreshed proxy.
        /// </summary>
        protected virtual void AnalyticsProxyHandleConstructionNotification(AnalyticsHandleAsyncInstanceArgs e)
        {
            if (e.ConstructionResult == AnalyticsHandleAsyncInstanceArgs.Result.Ready)
            {
                this.Handle = e.Handle;
                this.Ready = true;
                // The base class always sets consent to Denied. Derived classes must override this
                // to opt in after calling base.
                this.Handle.PrivacyInfo.ApplicationSpecificConsent = AnalyticsConsentStatus.OptedOut;
                Tracer.Trace("Info [NAC], Handle constructed.");
                // The flag is cleared before BeginSending is called again. BeginSending sends
                // through the handle now that it is set, so it cannot queue itself again.
                if (this.beginSendingQueued)
                {
                    this.beginSendingQueued = false;
                    this.BeginSending();
                }
            }
            else
            {
                Tracer.Trace("Error: [NAC], Proxy constrcution failed.");
            }
        }
        #endregion

        #region private methods

        private void LogNAC(Action<string, string, AnalyticsCustomParameters> logFunc, string screen, string eventName,
            Dictionary<string, string> eventToLogDictionary)
        {
            try
            {
                // The trace shows the ScreenName field, not the screen argument. Callers always
                // pass ScreenName, so the two currently match.
                Tracer.Trace("Info: [NAC] logging NAC " + logFunc.ToString() + " on screen " + ScreenName);
                logFunc(screen, eventName, this.ConvertToAnalyticsParams(eventToLogDictionary));
            }
            catch (ArgumentException e)
            {
                Tracer.Trace("Error: [NAC] logging NAC event " + e);
            }
        }

        // if NAC fails to send an event within the OS, the new events from the app
        // get lost
        private void RefreshInstance(int minBundlesize, string languageName)
        {
            // Each call creates a new proxy and a new subscription. Events from the old proxy can
            // still reach the construction callback.
            this.analyticsProxy = new DeviceHubAnalyticsProxy(minBundlesize, languageName);
            this.analyticsProxy.HandleConstructionNotification += this.AnalyticsProxyHandleConstructionNotification;
            // Completion arrives later on the proxy. Until then Handle may be null or may still
            // refer to an earlier instance.
            AnalyticsHandle.BeginGetInstanceAsync(this.applicationKey, Keywords.AppAnalyticsName, this.version, this.analyticsProxy);
        }
        #endregion
    }
}
