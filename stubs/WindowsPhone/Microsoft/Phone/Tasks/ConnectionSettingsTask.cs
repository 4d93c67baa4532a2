// Stand-in for Windows Phone's Microsoft.Phone.Tasks.ConnectionSettingsTask (shown: recorded by the host and printed as [launched]).
using System;

namespace Microsoft.Phone.Tasks
{
    public sealed class ConnectionSettingsTask
    {
        public ConnectionSettingsType ConnectionSettingsType { get; set; }

        public void Show()
        {
            StandIn.WindowsPhone.PhoneHost.RecordLaunch("ConnectionSettingsTask", "ConnectionSettingsType=" + ConnectionSettingsType);
        }
    }
}
