using System;
using System.Threading;
using System.Threading.Tasks;
using Nokia.Entertainment.Music.Client.Logging;
using Nokia.Entertainment.Music.Client.Models.Cryptography;
using Nokia.Entertainment.Music.Client.Models.Networking;
using Nokia.Music.Features.Platform;
using Nokia.Music.Features.Utilities;
using Windows.Networking.BackgroundTransfer;
using Windows.Storage;

namespace Nokia.Entertainment.Music.Client.Models.Download
{
    /// <summary>
    /// One file to fetch into a folder: the transfer agent's engines run DoDownloadAsync; an
    /// encrypted item (offline radio audio) is fetched into the temporary folder first and then
    /// written encrypted to its place. The outcome is read from the transfer's HTTP status.
    /// </summary>
    internal sealed class DownloadItem : NotifyPropertyChangedBase, IDownload
    {
        private readonly StorageFolder _folder;
        private DownloadStatus _downloadStatus = DownloadStatus.Pending;
        private double _progress;

        public DownloadItem(IDispatcher dispatcher, StorageFolder folder)
            : base(dispatcher)
        {
            if (folder == null)
            {
                throw new ArgumentNullException("folder");
            }

            _folder = folder;
            CreationTime = DateTime.UtcNow;
        }

        public string Id { get; set; }

        public string Group { get; set; }

        public string FileName { get; set; }

        public Uri Uri { get; set; }

        public Uri Thumbnail { get; set; }

        public string DisplayTitlePrimary { get; set; }

        public string DisplayTitleSecondary { get; set; }

        /// <summary>
        /// The file is written encrypted for this app only (offline radio).
        /// </summary>
        public bool Encrypt { get; set; }

        /// <summary>
        /// Queued ahead of the items that are not prioritised.
        /// </summary>
        public bool ShouldPrioritise { get; set; }

        /// <summary>
        /// A file of the same name is kept and the new one gets a unique name; otherwise it is
        /// replaced.
        /// </summary>
        public bool GenerateUniqueFilename { get; set; }

        public DateTime CreationTime { get; private set; }

        public HttpStatusCodeExtended StatusCode { get; private set; }

        public int RetryCount { get; set; }

        public IStorageFile ResultantFile { get; private set; }

        public CancellationTokenSource CancelationTokenSource { get; private set; }

        public DownloadStatus DownloadStatus
        {
            get { return _downloadStatus; }
            private set { SetDispatched(ref _downloadStatus, value, "DownloadStatus"); }
        }

        public double Progress
        {
            get { return _progress; }
            private set { SetDispatched(ref _progress, value, "Progress"); }
        }

        public void ResetRetry()
        {
            RetryCount = 0;
            DownloadStatus = DownloadStatus.Pending;
        }

        public void Cancel()
        {
            var source = CancelationTokenSource;
            if (source != null)
            {
                source.Cancel();
            }
        }

        public void ClearCancelationToken()
        {
            var source = CancelationTokenSource;
            CancelationTokenSource = null;
            if (source != null)
            {
                source.Dispose();
            }
        }

        /// <summary>
        /// Fetches the file; the status is set from the transfer's HTTP status (exceptions are
        /// left to the engine, which turns them into a status with InterpretStatus).
        /// </summary>
        public async Task DoDownloadAsync(ICryptoProvider cryptoProvider, IDeviceNetworkInformation networkInformation, IDownloadOperationFactory operationFactory)
        {
            CancelationTokenSource = new CancellationTokenSource();
            var token = CancelationTokenSource.Token;
            DownloadStatus = DownloadStatus.InProgress;
            Progress = 0;

            var collision = GenerateUniqueFilename ? CreationCollisionOption.GenerateUniqueName : CreationCollisionOption.ReplaceExisting;
            StorageFile target = await _folder.CreateFileAsync(FileName, collision);
            StorageFile transferFile = Encrypt
                ? await ApplicationData.Current.TemporaryFolder.CreateFileAsync(Guid.NewGuid().ToString("N") + ".part", CreationCollisionOption.ReplaceExisting)
                : target;

            var operation = operationFactory.Create(string.IsNullOrEmpty(Group) ? "Downloads" : Group, Uri, transferFile);
            operation.CostPolicy = BackgroundTransferCostPolicy.Default;
            operation.Priority = ShouldPrioritise ? BackgroundTransferPriority.High : BackgroundTransferPriority.Default;
            var progress = new Progress<DownloadOperation>(op =>
            {
                var p = op.Progress;
                if (p.TotalBytesToReceive > 0)
                {
                    Progress = 100.0 * p.BytesReceived / p.TotalBytesToReceive;
                }
            });

            await operation.DownloadAsync(token, progress);
            token.ThrowIfCancellationRequested();

            InterpretStatus(operation.StatusCode, networkInformation);
            if (DownloadStatus != DownloadStatus.Complete)
            {
                await DeleteQuietly(transferFile);
                if (!ReferenceEquals(transferFile, target))
                {
                    await DeleteQuietly(target);
                }

                return;
            }

            if (Encrypt)
            {
                using (var source = await transferFile.OpenSequentialReadAsync())
                {
                    await cryptoProvider.EncryptToFileAsync(target, source);
                }

                await DeleteQuietly(transferFile);
            }

            Progress = 100;
            ResultantFile = target;
        }

        /// <summary>
        /// Sets the status from the transfer's outcome: success codes complete it; a bad address
        /// or a refusal that asking again cannot change (not found, gone, forbidden, unauthorised,
        /// payment required) fails it for good; everything else (no network, cancelled, server
        /// errors, timeouts) may be retried.
        /// </summary>
        public void InterpretStatus(HttpStatusCodeExtended statusCode, IDeviceNetworkInformation networkInformation)
        {
            StatusCode = statusCode;
            switch (statusCode)
            {
                case HttpStatusCodeExtended.OK:
                case HttpStatusCodeExtended.Created:
                case HttpStatusCodeExtended.PartialContent:
                    DownloadStatus = DownloadStatus.Complete;
                    break;
                case HttpStatusCodeExtended.InvalidUrl:
                case HttpStatusCodeExtended.BadRequest:
                case HttpStatusCodeExtended.Unauthorized:
                case HttpStatusCodeExtended.PaymentRequired:
                case HttpStatusCodeExtended.Forbidden:
                case HttpStatusCodeExtended.NotFound:
                case HttpStatusCodeExtended.Gone:
                    DownloadStatus = DownloadStatus.PermanentFail;
                    break;
                default:
                    DownloadStatus = DownloadStatus.TemporaryFail;
                    break;
            }

            Logger.Debug(this, "Download '{0}' finished with {1} (network available: {2}): {3}", FileName, statusCode,
                networkInformation != null && networkInformation.IsNetworkAvailable, DownloadStatus);
        }

        private void SetDispatched<T>(ref T storage, T value, string propertyName)
        {
            if (Equals(storage, value))
            {
                return;
            }

            storage = value;
            Dispatch.ToUiLazy(() => OnPropertyChanged(propertyName));
        }

        private static async Task DeleteQuietly(IStorageFile file)
        {
            try
            {
                await file.DeleteAsync();
            }
            catch (Exception)
            {
                // Nothing more to clean up.
            }
        }
    }
}
