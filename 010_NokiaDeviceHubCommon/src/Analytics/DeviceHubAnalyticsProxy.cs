/*
 * Carries bundle and language settings into a NAC handle. The library calls HandleConstructed when
 * asynchronous construction ends. On success, the stored values are copied into the handle's
 * configuration and a SendingComplete trace is attached before the base handler runs.
 * DeviceHubAnalytics creates a new proxy on each RefreshInstance, with a minimum bundle size of 5
 * and the device language.
 */
namespace Nokia.DeviceHub.Common.Analytics
{
    using System;
    using Nokia.Analytics;

    public class DeviceHubAnalyticsProxy : AnalyticsHandleAsyncProxy
    {
        // This class is constructed on the following order:

        // 1. NAC calls HandleConstructed() 
        // 2. Then DeviceHubAnalytics.Initialize() is called via an external event sent by Program.cs
        // 3. Only when Initialize is called is the Constructed proceeding from step 1
        //    actually completed using the instance that was passed in.

        public DeviceHubAnalyticsProxy(int minBundleSize, string language) : this(minBundleSize, 0, language)
        {
        }

        /// <summary>
        /// The public constructor passes 0 here, which HandleConstructed reads as leaving the
        /// library's cache limit unchanged.
        /// </summary>
        private DeviceHubAnalyticsProxy(int minBundleSize, int maxBundles, string language)
        {
            this.MinimumBundleSize = minBundleSize;
            this.MaximumBundlesInCache = maxBundles;
            this.ApplicationLanguage = language;
        }

        public int MinimumBundleSize
        {
            get;
            set;
        }

        public int MaximumBundlesInCache
        {
            get;
            set;
        }

        public string ApplicationLanguage
        {
            get;
            set;
        }

        #region OVERRIDE

        public override void HandleConstructed(object sender, AnalyticsHandleAsyncInstanceArgs e)
        {
            // Needs both a Ready result and a non-null handle; otherwise only a trace is written.
            // The base handler below runs in either case, so the library's completion handling
            // happens even after a failed construction.
            if (e.ConstructionResult == AnalyticsHandleAsyncInstanceArgs.Result.Ready && e.Handle != null)
            {
                // Zero means not set. With the 5 from DeviceHubAnalytics the handle gets a minimum
                // bundle size of 5, while MaximumBundlesInCache, 0 from the public constructor, is
                // skipped. An empty or null language is skipped the same way.
                if (this.MinimumBundleSize != 0)
                {
                    e.Handle.Configuration.MinimumBundleSize = this.MinimumBundleSize;
                }

                if (this.MaximumBundlesInCache != 0)
                {
                    e.Handle.Configuration.MaximumBundlesInCache = this.MaximumBundlesInCache;
                }

                if (!string.IsNullOrEmpty(this.ApplicationLanguage))
                {
                    e.Handle.Configuration.ApplicationLanguage = this.ApplicationLanguage;
                }

                // Each successful construction adds one subscription on that handle.
                e.Handle.SendingComplete += this.Analytics_SendingComplete;
            }
            else
            {
                Tracer.Trace("[NAC] Error, construction failed!!");
            }

            // clearly construcion is complete
            base.HandleConstructed(sender, e);
        }

        #endregion
        
        private void Analytics_SendingComplete(object sender, AnalyticsSendStatusArgs sendingStatus)
        {
            // Reports the overall status and how many session identifiers were uploaded.
            Tracer.Trace(string.Format(
                "NAC Sending Complete Status {0}.  Count {1}.",
                sendingStatus.OverallStatus,
                sendingStatus.UploadedSessionIdentifiers.Count));
        }
    }
}
