namespace Nokia.Utilities.Phone.BackgroundTransfer
{
    using System;
    using Microsoft.Phone.BackgroundTransfer;

    /// <summary>
    /// A download run by the phone's background transfer service.
    /// </summary>
    public interface IBackgroundTransferRequest : IDisposable
    {
        event BackgroundTransferRequestDelegate TransferProgressChanged;

        event BackgroundTransferRequestDelegate TransferStatusChanged;

        long BytesReceived { get; }

        Uri DownloadLocation { get; }

        string RequestId { get; }

        Uri RequestUri { get; }

        /// <summary>Gets the HTTP status of the transfer's answer (0 before there is one).</summary>
        int StatusCode { get; }

        string Tag { get; }

        long TotalBytesToReceive { get; }

        /// <summary>Gets why a completed transfer failed; null when it succeeded or is still running.</summary>
        Exception TransferError { get; }

        TransferStatus TransferStatus { get; }
    }
}
