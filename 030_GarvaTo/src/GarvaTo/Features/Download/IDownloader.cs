using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace GarvaTo.Features.Download
{
    /// <summary>
    /// Contract for the download queue and its listeners. The Task-returning members may complete
    /// before the work they start has finished.
    /// </summary>
    public interface IDownloader
    {
        IReadOnlyCollection<IDownloadingListener> Listeners { get; }

        /// <summary>
        /// Deletes all downloads from the queue which return <c>true</c> for the supplied <paramref name="predicate"/>
        /// </summary>
        /// <param name="predicate">A predicate which returns <c>true</c> for queued downloads where they meet a certain criteria</param>
        Task CleanQueueAsync(Func<IDownload, bool> predicate);

        Task DequeueDownloadAsync(params IDownload[] downloads);

        IEnumerable<IDownload> GetDownloads(Func<IDownload, bool> predicate = null);

        Task QueueDownloadAsync(params IDownload[] downloads);

        Task RetryDownloadAsync(params IDownload[] downloads);

        void RegisterDownloadListener(IDownloadingListener downloadingListener);

        Task RestoreQueueAsync();

        Task SaveQueueAsync();

        /// <summary>
        /// Removes the registered listener whose runtime type matches exactly; this does nothing
        /// when none matches.
        /// </summary>
        void UnregisterDownloadListener(Type downloadingListenerType);
    }
}
