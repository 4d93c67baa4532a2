using System;
using Nokia.Analytics.Internal.Constants;
using Nokia.Analytics.Internal.Validation;

namespace Nokia.Analytics
{
    /// <summary>
    /// A thin wrapper that sends session start and stop through one AnalyticsHandle.
    /// </summary>
    public class AnalyticsSession
    {
        private readonly AnalyticsHandle analytics;
        #region constructors

        /// <summary>
        /// Represents an Analytics session between app starting to app closing
        /// </summary>
        /// <param name="analytics">The analytics.</param>        
        internal AnalyticsSession(AnalyticsHandle analytics)
        {
            this.analytics = analytics;
        }
        #endregion

        #region public api members

        /// <summary>
        /// Creates and sends an appStart event to Nokia Analytics
        /// </summary>
        /// <param name="screenName">The UI page name associated with the event.</param>
        /// <remarks></remarks>
        public void Start(String screenName)
        {
            // An empty parameter set is used so this overload never hits the null check below.
            Start(screenName, new AnalyticsCustomParameters());
        }

        /// <summary>
        /// Creates and sends an appStart event to Nokia Analytics
        /// </summary>
        /// <param name="screenName">Where the application is reporting the request from</param>
        /// <param name="customParameters">see <see cref="AnalyticsCustomParameters"/></param>
        public void Start(String screenName, AnalyticsCustomParameters customParameters)
        {
            // NOTE: although customParameters is mandatory to the underlying Analytics object - there is no reason to make the type a mandatory parameter here
            if (customParameters == null)
                throw new ArgumentNullException("customParamters");

            AnalyticsStartData startData = new AnalyticsStartData(screenName, customParameters);            
            DoStart(startData);
        }

        /// <summary>
        /// Creates and sends an appClose event to Nokia Analytics.
        /// </summary>
        /// <remarks>
        /// The method MUST be called as close as possible to the time to when the application is closed. 
        /// When the appClose call has been processed AnalyticsStorage object will enter inactive state. 
        /// Additional tracking events can be sent to Nokia Analytics during this period. 
        /// After appStorageCleanupMinutes have passed since appClose event the service will destroy all resources associated with the Client.
        /// </remarks>
        public void Stop(String screenName)
        {
            // The spec doesn't dictate an expected maximum length in this case. However it must be sent up
            // so we need to validate on this side. 
            ApiStringValidation.Validate(ref screenName, true, ApiLimitationConstants.MAXIMUM_SCREEN_OR_EVENT_NAME_LENGTH, true);

            analytics.DoStop(screenName, "appClose");
        }
        #endregion

        #region private

        private void DoStart(AnalyticsStartData startData)
        {
            analytics.DoStart(startData);
        }

       #endregion
    }
}
