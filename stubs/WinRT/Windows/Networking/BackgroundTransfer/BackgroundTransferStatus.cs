// Stand-in for Windows.Networking.BackgroundTransfer.BackgroundTransferStatus (Windows Runtime).
namespace Windows.Networking.BackgroundTransfer
{
    public enum BackgroundTransferStatus
    {
        Idle = 0,
        Running = 1,
        PausedByApplication = 2,
        PausedCostedNetwork = 3,
        PausedNoNetwork = 4,
        Completed = 5,
        Canceled = 6,
        Error = 7,
    }
}
