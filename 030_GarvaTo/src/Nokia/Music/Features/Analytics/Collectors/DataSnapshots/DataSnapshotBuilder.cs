/*
 * Wires a snapshot that counts offline mixes from the music data context into a collector that
 * reports through the given analytics engine.
 */
using Nokia.Music.Features.RadioData;

namespace Nokia.Music.Features.Analytics.Collectors.DataSnapshots
{
    public static class DataSnapshotBuilder {
        public static IDataSnapshotCollector BuildOfflineCountSnapshot(IAnalyticsEngine analyticsEngine, IMusicDataContext musicDataContext) {
            var dataSnapshot = new OfflineMixCountDataSnapshot(musicDataContext);
            return new SnapshotDataAnalyticsCollector(analyticsEngine, dataSnapshot);
        }
    }
}
