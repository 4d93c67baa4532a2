/*
 * Wraps a single background download behind IDownloadOperation, creating the transfer only when
 * DownloadAsync runs. CostPolicy and Priority are copied onto the transfer at that moment, so they
 * must be set beforehand. StatusCode and GetResultStreamAt depend on state that DownloadAsync
 * fills in: the response information and the transfer itself.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Windows.Networking.BackgroundTransfer;
using Windows.Storage;
using Windows.Storage.Streams;
using Nokia.Music;

namespace Nokia.Entertainment.Music.Client.Models.Download
{
    sealed class DownloadOperationProxy : IDownloadOperation
    {
        private readonly Uri _uri;
        private readonly StorageFile _file;
        private readonly BackgroundTransferGroup _transferGroup;

        private ResponseInformation _responseInformation;
        private DownloadOperation _download;

        public DownloadOperationProxy(string transferGroup, Uri uri, StorageFile file)
        {
            if (string.IsNullOrEmpty(transferGroup))
                throw new ArgumentNullException("transferGroup");

            if (uri == null)
                throw new ArgumentNullException("uri");

            _uri = uri;

            if (file == null)
                throw new ArgumentNullException("file");

            _file = file;

            // Each proxy opens the group by name and asks for parallel transfers; if that request
            // throws, it is only reported to debug output.
            _transferGroup = BackgroundTransferGroup.CreateGroup(transferGroup);
            try
            {
                if (BackgroundTransferBehavior.Parallel != _transferGroup.TransferBehavior)
                {
                    _transferGroup.TransferBehavior = BackgroundTransferBehavior.Parallel;
                }
            }
            catch (Exception)
            {
                System.Diagnostics.Debug.WriteLine("WARNING: Windows.Networking.BackgroundTransfer.MaxConcurrentHttpConnectionsPerServer has not been set to a sufficiently high value.");
            }
		}

        public BackgroundTransferCostPolicy CostPolicy { get; set; }
        public BackgroundTransferPriority Priority { get; set; }

        /// <summary>
        /// Reports NotDefined until DownloadAsync has completed; after that it casts the numeric
        /// HTTP status.
        /// </summary>
        public HttpStatusCodeExtended StatusCode
        {
            get
            {
                // If download not started it will be null
                if (_responseInformation == null)
                    return HttpStatusCodeExtended.NotDefined;

                return (HttpStatusCodeExtended)_responseInformation.StatusCode;
            }
        }

        /// <summary>
        /// DownloadAsync must have run first, since the transfer is created there.
        /// </summary>
        public IInputStream GetResultStreamAt(ulong i)
        {
            return _download.GetResultStreamAt(i);
        }

        public async Task DownloadAsync(CancellationToken token, IProgress<DownloadOperation> progress)
        {
            var backgroundDownloader = new BackgroundDownloader { TransferGroup = _transferGroup };

            _download = backgroundDownloader.CreateDownload(_uri, _file);
            _download.CostPolicy = CostPolicy;
            _download.Priority = Priority;

            // The token cancels the transfer and the progress reporter receives the operation
            // itself; ConfigureAwait(false) means the response information may be stored on a
            // thread other than the caller's.
            await _download.StartAsync().AsTask(token, progress).ConfigureAwait(false);
            _responseInformation = _download.GetResponseInformation();
        }
    }
}
