namespace Nokia.Utilities.Phone.BackgroundTransfer
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Microsoft.Phone.BackgroundTransfer;
    using Nokia.Utilities.Logging;
    using PhoneTransfers = Microsoft.Phone.BackgroundTransfer.BackgroundTransferService;

    /// <summary>
    /// IBackgroundTransferService over the phone's background transfer service. A request found again (by id or
    /// by source and destination) is the same wrapper object as before while it stays queued, so handlers
    /// subscribed to it keep working.
    /// </summary>
    public sealed class BackgroundTransferService : IBackgroundTransferService
    {
        private readonly Dictionary<string, BackgroundTransferRequestWrapper> wrappers = new Dictionary<string, BackgroundTransferRequestWrapper>();

        public BackgroundTransferRequestAddOutcome Add(IBackgroundTransferRequest request)
        {
            var wrapper = request as BackgroundTransferRequestWrapper;
            if (wrapper == null)
            {
                throw new ArgumentException("The request was not created by this service.", "request");
            }

            if (this.FindMatch(request.RequestUri, request.DownloadLocation) != null)
            {
                return new BackgroundTransferRequestAddOutcome(RequestAddOutcomeEnum.MatchFoundInQueue);
            }

            if (PhoneTransfers.Requests.Count() >= PhoneTransfers.MaxRequests)
            {
                return new BackgroundTransferRequestAddOutcome(RequestAddOutcomeEnum.QueueFull);
            }

            try
            {
                lock (this.wrappers)
                {
                    this.wrappers[request.RequestId] = wrapper;
                }

                PhoneTransfers.Add(wrapper.Request);
                return new BackgroundTransferRequestAddOutcome(RequestAddOutcomeEnum.Added);
            }
            catch (Exception e)
            {
                lock (this.wrappers)
                {
                    this.wrappers.Remove(request.RequestId);
                }

                Logger.Warning(this, "Transfer of {0} not queued: {1}", request.RequestUri, e.Message);
                return new BackgroundTransferRequestAddOutcome(RequestAddOutcomeEnum.Failed, e);
            }
        }

        public IBackgroundTransferRequest Create(Uri source, Uri destination, string tag, bool requireWiFi, bool requireExternalPower)
        {
            if (source == null)
            {
                throw new ArgumentNullException("source");
            }

            if (destination == null)
            {
                throw new ArgumentNullException("destination");
            }

            TransferPreferences preferences;
            if (requireWiFi)
            {
                preferences = requireExternalPower ? TransferPreferences.None : TransferPreferences.AllowBattery;
            }
            else
            {
                preferences = requireExternalPower ? TransferPreferences.AllowCellular : TransferPreferences.AllowCellularAndBattery;
            }

            var request = new BackgroundTransferRequest(source, destination)
            {
                Tag = tag,
                TransferPreferences = preferences,
            };
            return new BackgroundTransferRequestWrapper(request);
        }

        public IBackgroundTransferRequest FindByRequestId(string requestId)
        {
            if (string.IsNullOrEmpty(requestId))
            {
                return null;
            }

            var request = PhoneTransfers.Find(requestId);
            return request == null ? null : this.WrapperFor(request);
        }

        public IBackgroundTransferRequest FindMatch(Uri source, Uri destination)
        {
            if (source == null || destination == null)
            {
                return null;
            }

            var request = PhoneTransfers.Requests.FirstOrDefault(r =>
                r.RequestUri == source && r.DownloadLocation.OriginalString == destination.OriginalString);
            return request == null ? null : this.WrapperFor(request);
        }

        public IList<string> PurgeTransferIdListToIncludeOnlyValid(IList<string> knownTransfers)
        {
            if (knownTransfers == null)
            {
                return new List<string>();
            }

            return knownTransfers.Where(id => !string.IsNullOrEmpty(id) && PhoneTransfers.Find(id) != null).ToList();
        }

        public void Remove(IBackgroundTransferRequest request)
        {
            if (request == null)
            {
                throw new ArgumentNullException("request");
            }

            lock (this.wrappers)
            {
                this.wrappers.Remove(request.RequestId);
            }

            var queued = PhoneTransfers.Find(request.RequestId);
            if (queued != null)
            {
                PhoneTransfers.Remove(queued);
            }
        }

        private BackgroundTransferRequestWrapper WrapperFor(BackgroundTransferRequest request)
        {
            lock (this.wrappers)
            {
                BackgroundTransferRequestWrapper wrapper;
                if (!this.wrappers.TryGetValue(request.RequestId, out wrapper))
                {
                    wrapper = new BackgroundTransferRequestWrapper(request);
                    this.wrappers[request.RequestId] = wrapper;
                }

                return wrapper;
            }
        }
    }
}
