// Stand-in for Microsoft.Phone.Net.NetworkInformation.NetworkNotificationEventArgs (Windows Phone).
namespace Microsoft.Phone.Net.NetworkInformation
{
    using System;

    public class NetworkNotificationEventArgs : EventArgs
    {
    }
}
