/*
 * Adds a track id and an Encrypt flag to an offline item download.
 */
namespace GarvaTo.Features.Download
{
  public interface IOfflineTrackDownload : IOfflineItemDownload
  {
    int TrackId { get; set; }

    bool Encrypt { get; set; }
  }
}
