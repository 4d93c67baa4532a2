/*
 * Enqueue returns a long id for the download, ExecuteQueue and Remove take any number of
 * downloads, and events report progress and status updates and completion.
 */
using System;

namespace GarvaTo.Features.Download
{
    public interface IDownloadManager
    {
        event EventHandler<IDownload> UpdateProgressAndStatus;

        event EventHandler<IDownload> DownloadComplete;

        long Enqueue( IDownload download );

        void ExecuteQueue( params IDownload[] download );

        void Remove( params IDownload[] downloads );
    }
}
