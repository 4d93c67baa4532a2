/*
 * Factory helpers that pair an analytics engine with a single data snapshot inside a
 * SnapshotDataAnalyticsCollector, one for the offline mix count and one for the saved track count.
 */
using GarvaTo.Features.Library;
using GarvaTo.Features.RadioData;

namespace GarvaTo.Features.Analytics.Collectors.DataSnapshots
{
    public static class DataSnapshotBuilder
    {
        public static IDataSnapshotCollector BuildOfflineCountSnapshot(IAnalyticsEngine analyticsEngine, IMusicDataContext musicDataContext)
        {
            return new SnapshotDataAnalyticsCollector(analyticsEngine, new OfflineMixCountDataSnapshot(musicDataContext));
        }

        public static IDataSnapshotCollector BuildSavedTrackCountSnapshot(IAnalyticsEngine analyticsEngine, ILibraryDataContext libraryDataContext)
        {
            return new SnapshotDataAnalyticsCollector(analyticsEngine, new SavedTrackCountDataSnapshot(libraryDataContext));
        }

    }
}
