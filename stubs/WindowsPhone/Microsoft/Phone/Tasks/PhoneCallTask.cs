// Stand-in for Windows Phone's Microsoft.Phone.Tasks.PhoneCallTask (shown: recorded by the host and printed as [launched]).
using System;

namespace Microsoft.Phone.Tasks
{
    public sealed class PhoneCallTask
    {
        public string PhoneNumber { get; set; }

        public string DisplayName { get; set; }

        public void Show()
        {
            StandIn.WindowsPhone.PhoneHost.RecordLaunch("PhoneCallTask", "PhoneNumber=" + PhoneNumber);
        }
    }
}
