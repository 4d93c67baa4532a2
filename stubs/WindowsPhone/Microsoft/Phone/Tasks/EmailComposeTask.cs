// Stand-in for Windows Phone's Microsoft.Phone.Tasks.EmailComposeTask (shown: recorded by the host and printed as [launched]).
using System;

namespace Microsoft.Phone.Tasks
{
    public sealed class EmailComposeTask
    {
        public string To { get; set; }

        public string Cc { get; set; }

        public string Bcc { get; set; }

        public string Subject { get; set; }

        public string Body { get; set; }

        public int? CodePage { get; set; }

        public void Show()
        {
            StandIn.WindowsPhone.PhoneHost.RecordLaunch("EmailComposeTask", "To=" + To + " Subject=" + Subject);
        }
    }
}
