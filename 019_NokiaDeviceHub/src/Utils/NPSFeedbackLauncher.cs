/*
 * Builds a feedback-app URI from project and source ids, the app's version and names, and fixed
 * display options, then asks the injected launcher to open it. The environment passed to the
 * constructor picks the PROD or QA pair of ids and the final environment parameter. Variable
 * values are URL-encoded; fixed ones are appended as they are.
 */
namespace Nokia.DeviceHub.Utils
{
    using System;
    using System.Net;
    using Nokia.DeviceHub.Wrappers;

    public class NPSFeedbackLauncher : INPSFeedbackLauncher
    {
        private const string NPS_FEEDBACK_URI = "nokiafeedback://app/?";
        private const string NPS_PROJECT_ID_QA = "YOUR_NPS_PROJECT_ID_QA";
        private const string NPS_SOURCE_ID_QA = "YOUR_NPS_SOURCE_ID_QA";
        private const string NPS_PROJECT_ID = "YOUR_NPS_PROJECT_ID";
        private const string NPS_SOURCE_ID = "YOUR_NPS_SOURCE_ID";
        private NPSEnvironment env;
        private ILauncher launcher;

        public NPSFeedbackLauncher(NPSEnvironment env, ILauncher inLauncher)
        {
            this.env = env;
            this.launcher = inLauncher;
        }

        public void LaunchNPS(string appVersion, string appName, string appNameCaps)
        {
            string nps_uri = NPS_FEEDBACK_URI;

            // Any value other than PROD, not only QA, selects the QA ids here and the QA
            // environment below.
            if (env == NPSEnvironment.PROD)
            {
                // Each parameter ends with '&' because the environment parameter is always
                // appended last without one.
                nps_uri += string.Format("projectId={0}&", HttpUtility.UrlEncode(NPS_PROJECT_ID));
                nps_uri += string.Format("sourceId={0}&", HttpUtility.UrlEncode(NPS_SOURCE_ID));
            }
            else
            {
                nps_uri += string.Format("projectId={0}&", HttpUtility.UrlEncode(NPS_PROJECT_ID_QA));
                nps_uri += string.Format("sourceId={0}&", HttpUtility.UrlEncode(NPS_SOURCE_ID_QA));
            }

            nps_uri += string.Format("release={0}&", HttpUtility.UrlEncode(appVersion));
            nps_uri += string.Format("appName={0}&", HttpUtility.UrlEncode(appName));
            nps_uri += "supportedOrientations=Portrait&";
            nps_uri += "emailOptIn=true&";
            nps_uri += "forceRTLForAppName=true&";
            nps_uri += string.Format("appNameCap={0}&", HttpUtility.UrlEncode(appNameCaps));

            if (env == NPSEnvironment.PROD)
                nps_uri += "environment=PROD";
            else
                nps_uri += "environment=QA";

            // If the assembled string is not a well-formed absolute URI, nothing is launched and
            // no error is reported.
            if (Uri.IsWellFormedUriString(nps_uri, UriKind.Absolute))
            {
                // The returned task is not awaited, so LaunchNPS returns without waiting for the
                // launch.
                launcher.LaunchUriAsync(new Uri(nps_uri, UriKind.Absolute));
                
            }
        }
    }
}
