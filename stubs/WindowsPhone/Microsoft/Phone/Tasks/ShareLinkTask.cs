// Stand-in for Windows Phone's Microsoft.Phone.Tasks.ShareLinkTask (shown: recorded by the host and printed as [launched]).
using System;

namespace Microsoft.Phone.Tasks
{
    public sealed class ShareLinkTask
    {
        public Uri LinkUri { get; set; }

        public string Title { get; set; }

        public string Message { get; set; }

        public void Show()
        {
            StandIn.WindowsPhone.PhoneHost.RecordLaunch("ShareLinkTask", "LinkUri=" + LinkUri + " Title=" + Title);
        }
    }
}
