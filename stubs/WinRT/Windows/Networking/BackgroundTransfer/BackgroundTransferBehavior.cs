// Stand-in for Windows.Networking.BackgroundTransfer.BackgroundTransferBehavior (Windows Runtime).
namespace Windows.Networking.BackgroundTransfer
{
    public enum BackgroundTransferBehavior
    {
        Parallel = 0,
        Serialized = 1,
    }
}
