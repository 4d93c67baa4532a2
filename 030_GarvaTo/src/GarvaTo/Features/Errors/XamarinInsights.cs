/*
 * Wraps the Xamarin Insights identify call. It passes the user id both as the identity and as a
 * "UserId" trait, and logs any exception as a warning instead of rethrowing it.
 */
using GarvaTo.Features.Utilities.Logging;

namespace GarvaTo.Features.Errors
{
    public class XamarinInsights : IXamarinInsights
    {
        public static string ApiKey
        {
            get
            {
                return "YOUR_INSIGHTS_API_KEY";
            }
        }

        public void Identify(string userId)
        {
            try
            {
                global::Xamarin.Insights.Identify(userId, "UserId", userId);
            }
            catch (System.Exception exception)
            {
                Logger.Warning(
                    "XamarinInsights",
                    "Exception when identifying with Insights: {0}",
                    exception.Message);
            }
        }
    }
}
