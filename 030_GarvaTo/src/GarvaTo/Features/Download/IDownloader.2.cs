/*
 * Manages the download queue asynchronously: queuing, dequeuing and retrying downloads, saving and
 * restoring the queue, and cleaning it by predicate. Listeners are registered by instance and
 * exposed as a read-only collection.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace GarvaTo.Features.Download
{
    public interface IDownloader
    {
        IReadOnlyCollection<IDownloadingListener> Listeners { get; }

        Task DequeueDownloadAsync( params IDownload[] download );

        IEnumerable<IDownload> GetDownloads( Func<IDownload, bool> predicate = null );

        Task QueueDownloadAsync( params IDownload[] download );

        Task RetryDownloadAsync( params IDownload[] download );

        void RegisterDownloadListener( IDownloadingListener downloadingListener );

        Task RestoreQueueAsync();

        Task SaveQueueAsync();

        /// <summary>
        /// Unregistering takes a Type rather than an instance, so the listener to remove is matched
        /// by its type.
        /// </summary>
        void UnregisterDownloadListener( Type downloadingListenerType );

        Task CleanQueueAsync( Func<IDownload, bool> predicate );
    }
}
