// Stand-in for Windows.Networking.BackgroundTransfer.BackgroundTransferPriority (Windows Runtime).
namespace Windows.Networking.BackgroundTransfer
{
    public enum BackgroundTransferPriority
    {
        Default = 0,
        High = 1,
    }
}
