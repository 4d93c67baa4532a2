// Stand-in for Windows Phone's Microsoft.Phone.BackgroundTransfer.BackgroundTransferEventArgs.
namespace Microsoft.Phone.BackgroundTransfer
{
    using System;

    public sealed class BackgroundTransferEventArgs : EventArgs
    {
        public BackgroundTransferEventArgs(BackgroundTransferRequest request)
        {
            Request = request;
        }

        public BackgroundTransferRequest Request { get; }
    }
}
