// Stand-in for Windows Phone's Microsoft.Phone.BackgroundTransfer.TransferPreferences.
namespace Microsoft.Phone.BackgroundTransfer
{
    public enum TransferPreferences
    {
        None,
        AllowCellular,
        AllowBattery,
        AllowCellularAndBattery,
    }
}
