/*
 * Contract for a stored playlist. It carries service data such as the ETag and track totals,
 * alongside local flags for creates, writes and deletes still waiting to sync, and a service retry
 * count.
 */
using System;

namespace GarvaTo.Features.Library.Types
{
    public interface IPlaylist
    {
        string DatabaseId { get; }
        string Id { get; set; }
        string Name { get; set; }
        string ETag { get; set; }
        string TileArt { get; set; }
        string InfoString { get; }
        int TrackCount { get; set; }
        TimeSpan TotalDuration { get; set; }
        DateTime LastModified { get; set; }
        int NextTrackIndex { get; set; }
        bool PendingWriteSync { get; set; }
        bool PendingCreateSync { get; set; }
        bool PendingDeleteSync { get; set; }
        string AcknowledgedTakedowns { get; set; }
        string[] AcknowledgedTakedownsList { get; }
        int ServiceRetryCount { get; set; }
    }
}
