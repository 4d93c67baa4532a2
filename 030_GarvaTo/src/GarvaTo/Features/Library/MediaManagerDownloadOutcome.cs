/*
 * Outcome of a download request: a success flag, a duplicates flag and the queued downloads.
 */
namespace GarvaTo.Features.Library
{
    using GarvaTo.Features.Download;

    public struct MediaManagerDownloadOutcome
    {
        public bool Succeeded { get; set; }

        public bool Duplicates { get; set; }

        public IDownload[] DownloadQueue { get; set; }
    }
}
