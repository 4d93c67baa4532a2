/*
 * Submits a numeric score together with free-text comments and an email in one call.
 */
namespace GarvaTo.Features.Analytics.Collectors
{
    public interface INPSAnalyticsCollector
    {
        void Submit(int score, string comments, string email);
    }
}
