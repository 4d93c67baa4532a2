// Stand-in for Windows Phone's Microsoft.Phone.Tasks.SmsComposeTask (shown: recorded by the host and printed as [launched]).
using System;

namespace Microsoft.Phone.Tasks
{
    public sealed class SmsComposeTask
    {
        public string To { get; set; }

        public string Body { get; set; }

        public void Show()
        {
            StandIn.WindowsPhone.PhoneHost.RecordLaunch("SmsComposeTask", "To=" + To + " Body=" + Body);
        }
    }
}
