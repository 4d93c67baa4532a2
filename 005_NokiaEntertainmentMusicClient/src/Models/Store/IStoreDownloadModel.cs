/*
 * Contract for a store download model: an observable download list plus summary counts, status and
 * failure flags, with change notifications so bound views can track progress.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Threading.Tasks;
using Nokia.Entertainment.Music.Client.Models.Download;
using Nokia.Payments.Products;

namespace Nokia.Entertainment.Music.Client.Models.Store
{
    internal interface IStoreDownloadModel : INotifyPropertyChanged
    {
        ObservableCollection<IDownload> Downloads { get; }

        int ActiveDownloadCount { get; }

        StoreDownloadStatus Status { get; }

        string SingleActiveItemName { get; }

        bool HasOneOrMoreTemporaryFailures { get; }

        bool HasOneOrMorePermanentFailures { get; }

        Task BeginDownload(Media media);

        void RetryAll();

        void ResetStatusToIdle();
    }

    /// <summary>
    /// Summary state reported through Status; ResetStatusToIdle sets it back to Idle.
    /// </summary>
    internal enum StoreDownloadStatus
    {
        Idle,
        InProgress,
        AllComplete,
        SomeFailures
    }
}
