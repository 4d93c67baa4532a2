/*
 * Shared contract for a pipeline stage. Callers pass IChangeDownload items to ProcessNext while
 * CanProcessMore allows it, and the stage raises start, completion and spawned-download events.
 * Both the download and payment processors extend this.
 */
namespace Nokia.Media.MusicClient.Models.DownloadWorkflow
{
    public interface IProcessor
    {
        event ChangeDownloadDelegate ProcessComplete;
        event ChangeDownloadDelegate ProcessStarted;
        event ChangeDownloadDelegate SpawnNewDownload;

        bool CanProcessMore { get; }

        bool IsProcessing(IDownload download);

        bool ProcessNext(IChangeDownload download);

        void Shutdown();

        bool TryRemove(IChangeDownload download);
    }
}
