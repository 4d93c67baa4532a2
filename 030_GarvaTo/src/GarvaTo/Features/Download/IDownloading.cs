/*
 * Exposes two events, one typed by DownloadMixDelegate for mixes and one by DownloadTrackDelegate
 * for tracks.
 */
namespace GarvaTo.Features.Download
{
  public interface IDownloading
  {
    event DownloadMixDelegate DownloadingMix;

    event DownloadTrackDelegate DownloadingTrack;
  }
}
