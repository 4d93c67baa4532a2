// Stand-in for Windows Phone's Microsoft.Phone.Tasks.ShareStatusTask (shown: recorded by the host and printed as [launched]).
using System;

namespace Microsoft.Phone.Tasks
{
    public sealed class ShareStatusTask
    {
        public string Status { get; set; }

        public void Show()
        {
            StandIn.WindowsPhone.PhoneHost.RecordLaunch("ShareStatusTask", "Status=" + Status);
        }
    }
}
