/*
 * Submits a share by link id; the share application name is optional and defaults to null.
 */
namespace GarvaTo.Features.Analytics.Collectors
{
    public interface IMixShareAnalyticsCollector
    {
        void Submit(string linkId, string shareApplicationName = null);
    }
}
