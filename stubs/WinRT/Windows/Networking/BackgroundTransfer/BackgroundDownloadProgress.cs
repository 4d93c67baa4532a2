// Stand-in for Windows.Networking.BackgroundTransfer.BackgroundDownloadProgress (Windows Runtime).
namespace Windows.Networking.BackgroundTransfer
{
    public struct BackgroundDownloadProgress
    {
        public ulong BytesReceived;
        public ulong TotalBytesToReceive;
        public BackgroundTransferStatus Status;
        public bool HasResponseChanged;
        public bool HasRestarted;
    }
}
