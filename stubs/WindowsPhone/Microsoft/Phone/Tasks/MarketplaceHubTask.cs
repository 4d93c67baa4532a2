// Stand-in for Windows Phone's Microsoft.Phone.Tasks.MarketplaceHubTask (shown: recorded by the host and printed as [launched]).
using System;

namespace Microsoft.Phone.Tasks
{
    public sealed class MarketplaceHubTask
    {
        public MarketplaceContentType ContentType { get; set; }

        public void Show()
        {
            StandIn.WindowsPhone.PhoneHost.RecordLaunch("MarketplaceHubTask", "ContentType=" + ContentType);
        }
    }
}
