namespace Nokia.Utilities.Phone.BackgroundTransfer
{
    /// <summary>
    /// What happened when a transfer request was handed to the background transfer service.
    /// </summary>
    public enum RequestAddOutcomeEnum
    {
        /// <summary>The request is queued.</summary>
        Added,

        /// <summary>A request for the same source and destination is already queued; this one was not added.</summary>
        MatchFoundInQueue,

        /// <summary>The service's queue is full.</summary>
        QueueFull,

        /// <summary>The service refused the request for another reason.</summary>
        Failed,
    }
}
