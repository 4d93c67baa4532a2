/*
 * A single call that records the app reporting itself ready.
 */
namespace GarvaTo.Features.Analytics.Collectors
{
    public interface IAppStartAnalyticsCollector
    {
        void RegisterAppReady();
    }
}
