/*
 * Returns a timing analytics collector for a given user event target.
 */
using GarvaTo.Features.Analytics.Collectors.Timers;
using Nokia.Music.Types;

namespace GarvaTo.Features
{
    public interface IBacgkroundTimingCollectionFactory
    {
        ITimingAnalyticsCollector GetCollector(UserEventTarget target);
    }
}
