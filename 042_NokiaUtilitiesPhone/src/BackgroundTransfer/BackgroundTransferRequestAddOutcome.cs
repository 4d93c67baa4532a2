namespace Nokia.Utilities.Phone.BackgroundTransfer
{
    using System;

    /// <summary>
    /// The outcome of adding a transfer request to the service.
    /// </summary>
    public sealed class BackgroundTransferRequestAddOutcome
    {
        public BackgroundTransferRequestAddOutcome(RequestAddOutcomeEnum outcome, Exception error = null)
        {
            this.Outcome = outcome;
            this.Error = error;
        }

        /// <summary>Gets a value indicating whether the request itself is now queued.</summary>
        public bool InQueue
        {
            get { return this.Outcome == RequestAddOutcomeEnum.Added; }
        }

        public RequestAddOutcomeEnum Outcome { get; private set; }

        /// <summary>Gets the service's refusal, when it gave one.</summary>
        public Exception Error { get; private set; }
    }
}
