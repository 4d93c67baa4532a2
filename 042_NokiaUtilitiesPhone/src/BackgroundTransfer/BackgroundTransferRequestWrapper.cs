namespace Nokia.Utilities.Phone.BackgroundTransfer
{
    using System;
    using Microsoft.Phone.BackgroundTransfer;

    /// <summary>
    /// IBackgroundTransferRequest over one of the phone's transfer requests.
    /// </summary>
    public sealed class BackgroundTransferRequestWrapper : IBackgroundTransferRequest
    {
        private BackgroundTransferRequestDelegate progressChanged;
        private BackgroundTransferRequestDelegate statusChanged;

        public BackgroundTransferRequestWrapper(BackgroundTransferRequest request)
        {
            if (request == null)
            {
                throw new ArgumentNullException("request");
            }

            this.Request = request;
            request.TransferProgressChanged += this.OnProgressChanged;
            request.TransferStatusChanged += this.OnStatusChanged;
        }

        public event BackgroundTransferRequestDelegate TransferProgressChanged
        {
            add { this.progressChanged += value; }
            remove { this.progressChanged -= value; }
        }

        public event BackgroundTransferRequestDelegate TransferStatusChanged
        {
            add { this.statusChanged += value; }
            remove { this.statusChanged -= value; }
        }

        /// <summary>Gets the phone's request.</summary>
        public BackgroundTransferRequest Request { get; private set; }

        public long BytesReceived
        {
            get { return this.Request.BytesReceived; }
        }

        public Uri DownloadLocation
        {
            get { return this.Request.DownloadLocation; }
        }

        public string RequestId
        {
            get { return this.Request.RequestId; }
        }

        public Uri RequestUri
        {
            get { return this.Request.RequestUri; }
        }

        public int StatusCode
        {
            get { return this.Request.StatusCode; }
        }

        public string Tag
        {
            get { return this.Request.Tag; }
        }

        public long TotalBytesToReceive
        {
            get { return this.Request.TotalBytesToReceive; }
        }

        public Exception TransferError
        {
            get { return this.Request.TransferError; }
        }

        public TransferStatus TransferStatus
        {
            get { return this.Request.TransferStatus; }
        }

        public void Dispose()
        {
            this.Request.TransferProgressChanged -= this.OnProgressChanged;
            this.Request.TransferStatusChanged -= this.OnStatusChanged;
            this.Request.Dispose();
        }

        private void OnProgressChanged(object sender, BackgroundTransferEventArgs e)
        {
            var handler = this.progressChanged;
            if (handler != null)
            {
                handler(this);
            }
        }

        private void OnStatusChanged(object sender, BackgroundTransferEventArgs e)
        {
            var handler = this.statusChanged;
            if (handler != null)
            {
                handler(this);
            }
        }
    }
}
