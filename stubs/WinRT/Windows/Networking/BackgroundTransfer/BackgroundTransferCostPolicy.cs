// Stand-in for Windows.Networking.BackgroundTransfer.BackgroundTransferCostPolicy (Windows Runtime).
namespace Windows.Networking.BackgroundTransfer
{
    public enum BackgroundTransferCostPolicy
    {
        Default = 0,
        UnrestrictedOnly = 1,
        Always = 2,
    }
}
