// Stand-in for Microsoft.Phone.Net.NetworkInformation.NetworkSelectionCharacteristics (Windows Phone): which
// network a web request must go over.
namespace Microsoft.Phone.Net.NetworkInformation
{
    public enum NetworkSelectionCharacteristics
    {
        None = 0,
        Cellular = 1,
        NonCellular = 2
    }
}
