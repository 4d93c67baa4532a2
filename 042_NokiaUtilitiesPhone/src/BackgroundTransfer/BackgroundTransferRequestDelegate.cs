namespace Nokia.Utilities.Phone.BackgroundTransfer
{
    /// <summary>
    /// Handler for a change of a transfer request's status or progress.
    /// </summary>
    public delegate void BackgroundTransferRequestDelegate(IBackgroundTransferRequest request);
}
