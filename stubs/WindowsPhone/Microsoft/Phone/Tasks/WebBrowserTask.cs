// Stand-in for Windows Phone's Microsoft.Phone.Tasks.WebBrowserTask (shown: recorded by the host and printed as [launched]).
using System;

namespace Microsoft.Phone.Tasks
{
    public sealed class WebBrowserTask
    {
        public Uri Uri { get; set; }

        public string URL { get; set; }

        public void Show()
        {
            StandIn.WindowsPhone.PhoneHost.RecordLaunch("WebBrowserTask", "Uri=" + (Uri?.OriginalString ?? URL));
        }
    }
}
