namespace Nokia.DeviceHub.Common.Analytics
{
    using System;
    using System.Windows;
    using Nokia.Analytics;

    /// <summary>
    /// sets up NAC in non-release mode, using test NAC keys
    /// </summary>
    /// <seealso cref="DeviceHubAnalytics"/>
    public class DeviceHubAnalyticsDebug : DeviceHubAnalytics
    {
        //// if not true, silently disable analytics on this device
        //// that is, disable for all NAC for this device
        //// false means log other warnings if off, but continue to use test key while logging CL NAC.
        //// allows discovery of whether some other NAC key is messing things up
        //// for CL, while in debug
        private const bool ShowMessageBoxIfNotOptedIn = false;
        /// <summary>
        /// Test key passed to the base constructor. Release builds use DeviceHubAnalyticsRelease
        /// instead.
        /// </summary>
        private const string DeviceHubQAKey = "YOUR_NAC_QA_APP_KEY";

        /// <summary>
        /// Consent is decided only on the first construction callback. Later callbacks from
        /// refreshed proxies keep the Denied value that the base class sets.
        /// </summary>
        private bool haveSetOptInStatus = false;
        /// <summary>
        /// Stored but not used by the code in this class.
        /// </summary>
        private ISmartDispatcher dispatcher;

        /// <summary>
        /// Build an analytics object for debug.
        /// </summary>
        /// <param name="version">incriments when required by NAC.</param>
        public DeviceHubAnalyticsDebug(string version, ISmartDispatcher inDispatcher) : base(version, DeviceHubQAKey)
        {
            this.dispatcher = inDispatcher;
            this.StartParams = new AnalyticsCustomParameters();
            // Tags every session started from this instance as a debug session.
            this.StartParams.Add("Debug", true);
        }

        #region OVERRIDE

        protected override void AnalyticsProxyHandleConstructionNotification(AnalyticsHandleAsyncInstanceArgs e)
        {
            // Base runs first so that Handle is assigned. If construction failed, Handle may be
            // null or stale when it is read below.
            base.AnalyticsProxyHandleConstructionNotification(e);
            if (this.haveSetOptInStatus == false)
            {
                this.haveSetOptInStatus = true;
                AnalyticsPrivacy.ConfigurationFlags optIn = this.Handle.PrivacyInfo.Configuration;
                if (this.CheckGlobalAnalyticsSettings())
                {
                    this.Handle.PrivacyInfo.ApplicationSpecificConsent = AnalyticsConsentStatus.OptedIn;
                }
                else
                {
                    this.Handle.PrivacyInfo.ApplicationSpecificConsent = AnalyticsConsentStatus.OptedOut;
                }
            }
        }
        #endregion

        #region PRIVATE

        /// <summary>
        /// Returns true to opt in and false to disable. The checks run in order and the first match
        /// wins.
        /// </summary>
        private bool CheckGlobalAnalyticsSettings()
        {
            bool result = true;

            //// return false means analytics will be disabled
            //// return true means, analytics is opted-in

            //// do not call ApplicationSpecificConsent here, as the opt settings may
            //// change while this is being called.

            AnalyticsPrivacy.ConfigurationFlags optIn = this.Handle.PrivacyInfo.Configuration;

            string warning = null;
            string caption = null;

            // When terms and conditions were never answered at all, debug builds force opt-in so
            // that test analytics still flow.
            if ((optIn & AnalyticsPrivacy.ConfigurationFlags.PrimaryConsentAccepted) != AnalyticsPrivacy.ConfigurationFlags.PrimaryConsentAccepted)
            {
                warning = "This phone does not have the centralized product improvement program enabled.  It is impossible for NAC to work without opt-in.  Setting opt-in to override in debug builds.";
                caption = "ANALYTICS OVERRIDE";
                result = true;                
            }
            else if ((optIn & AnalyticsPrivacy.ConfigurationFlags.PrimaryConsentNotAccepted) == AnalyticsPrivacy.ConfigurationFlags.PrimaryConsentNotAccepted ||
                (optIn & AnalyticsPrivacy.ConfigurationFlags.PrimaryConsentNotAccepted) == AnalyticsPrivacy.ConfigurationFlags.PrimaryConsentNotAccepted)
            {
                warning = "Contoso Terms & Conditions + Privacy Policy were not accepted.  Analytics logging will be disabled.";
                caption = "ANALYTICS DISABLED";
                result = false;
            }
            else if ((optIn & AnalyticsPrivacy.ConfigurationFlags.ProductImprovementConsentNotAccepted) == AnalyticsPrivacy.ConfigurationFlags.ProductImprovementConsentNotAccepted ||
                (optIn & AnalyticsPrivacy.ConfigurationFlags.ProductImprovementConsentNotRequestedFromConsumer) == AnalyticsPrivacy.ConfigurationFlags.ProductImprovementConsentNotRequestedFromConsumer)
            {
                warning = string.Format("The user has not agreed to participate in the Contoso Product Improvement Programme.{0}Analytics logging will be disabled.", Environment.NewLine);
                caption = "ANALYTICS DISABLED";
                result = false;
            }
            
            // The warning and caption are built but not shown. Flags matching none of the branches
            // return true.
            return result;
        }

        #endregion
    
    }
}
