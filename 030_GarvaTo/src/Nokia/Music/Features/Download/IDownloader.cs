/*
 * Manages a queue of IDownload items. Queueing and dequeueing take any number of downloads, and
 * queries and cleaning select by predicate. The queue can be saved and restored asynchronously.
 * Listeners are registered by instance but unregistered by type.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Nokia.Music.Features.Download
{
   public interface IDownloader
   {
      IReadOnlyCollection<IDownloadingListener> Listeners { get; }
      Task DequeueDownloadAsync(params IDownload[] downloads);
      IEnumerable<IDownload> GetDownloads(System.Func<IDownload, bool> predicate = null);
      Task QueueDownloadAsync(params IDownload[] downloads);
      void RegisterDownloadListener(IDownloadingListener downloadingListener);
      Task RestoreQueueAsync();
      Task SaveQueueAsync();
      /// <summary>
      /// This takes a Type rather than the listener instance, so removal is matched on the
      /// listener's type instead of the object that was registered.
      /// </summary>
      void UnregisterDownloadListener(System.Type downloadingListenerType);
      Task CleanQueueAsync(System.Func<IDownload, bool> predicate);
   }
}
