/*
 * Hands out downloaders keyed by id and uri, and marks ids as finished.
 */
namespace GarvaTo.Features.Playback
{
    public interface IMediaPlayerDownloadHolder
    {
        IMediaPlayerDownloader GetDownloader(string id, string uri);
        void Finish(string id);
        bool HasPendingDownloads { get; }
    }
}
