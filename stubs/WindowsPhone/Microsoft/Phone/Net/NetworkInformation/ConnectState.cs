// Stand-in for Microsoft.Phone.Net.NetworkInformation.ConnectState (Windows Phone).
namespace Microsoft.Phone.Net.NetworkInformation
{
    public enum ConnectState
    {
        Disconnected = 0,
        Connected = 1
    }
}
