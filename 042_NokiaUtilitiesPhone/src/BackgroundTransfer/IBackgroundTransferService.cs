namespace Nokia.Utilities.Phone.BackgroundTransfer
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Creates, queues, finds and removes background transfer requests.
    /// </summary>
    public interface IBackgroundTransferService
    {
        /// <summary>Queues the request; the outcome says whether it is queued or why not.</summary>
        BackgroundTransferRequestAddOutcome Add(IBackgroundTransferRequest request);

        /// <summary>Creates (without queueing) a download of the source to the destination.</summary>
        IBackgroundTransferRequest Create(Uri source, Uri destination, string tag, bool requireWiFi, bool requireExternalPower);

        /// <summary>Gets the queued request with this id; null when there is none.</summary>
        IBackgroundTransferRequest FindByRequestId(string requestId);

        /// <summary>Gets the queued request for this source and destination; null when there is none.</summary>
        IBackgroundTransferRequest FindMatch(Uri source, Uri destination);

        /// <summary>Gets those of the given request ids that are still queued.</summary>
        IList<string> PurgeTransferIdListToIncludeOnlyValid(IList<string> knownTransfers);

        /// <summary>Removes the request from the queue; a request no longer queued is ignored.</summary>
        void Remove(IBackgroundTransferRequest request);
    }
}
