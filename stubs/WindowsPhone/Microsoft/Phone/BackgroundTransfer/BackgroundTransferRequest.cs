// Stand-in for Windows Phone's Microsoft.Phone.BackgroundTransfer.BackgroundTransferRequest: one download of RequestUri
// into the isolated store at DownloadLocation, run by the BackgroundTransferService stand-in. Status and progress
// changes are raised on the UI thread when there is one.
namespace Microsoft.Phone.BackgroundTransfer
{
    using System;
    using System.Windows;

    public sealed class BackgroundTransferRequest : IDisposable
    {
        public BackgroundTransferRequest(Uri requestUri, Uri downloadLocation)
        {
            RequestUri = requestUri ?? throw new ArgumentNullException(nameof(requestUri));
            DownloadLocation = downloadLocation ?? throw new ArgumentNullException(nameof(downloadLocation));
        }

        public string RequestId { get; } = Guid.NewGuid().ToString();

        public Uri RequestUri { get; }

        public Uri DownloadLocation { get; }

        public string Method { get; set; } = "GET";

        public string Tag { get; set; }

        public TransferPreferences TransferPreferences { get; set; }

        public TransferStatus TransferStatus { get; private set; } = TransferStatus.None;

        public Exception TransferError { get; private set; }

        public int StatusCode { get; private set; }

        public long BytesReceived { get; private set; }

        public long TotalBytesToReceive { get; private set; } = -1;

        public event EventHandler<BackgroundTransferEventArgs> TransferStatusChanged;

        public event EventHandler<BackgroundTransferEventArgs> TransferProgressChanged;

        public void Dispose()
        {
        }

        internal void SetStatus(TransferStatus status, int statusCode = 0, Exception error = null)
        {
            TransferStatus = status;
            if (statusCode != 0) StatusCode = statusCode;
            if (error != null) TransferError = error;
            Raise(TransferStatusChanged);
        }

        internal void SetProgress(long received, long total)
        {
            BytesReceived = received;
            TotalBytesToReceive = total;
            Raise(TransferProgressChanged);
        }

        private void Raise(EventHandler<BackgroundTransferEventArgs> handler)
        {
            if (handler == null) return;
            if (Application.Current != null && !Deployment.Current.Dispatcher.CheckAccess())
            {
                Deployment.Current.Dispatcher.BeginInvoke(() => handler(this, new BackgroundTransferEventArgs(this)));
            }
            else
            {
                handler(this, new BackgroundTransferEventArgs(this));
            }
        }
    }
}
