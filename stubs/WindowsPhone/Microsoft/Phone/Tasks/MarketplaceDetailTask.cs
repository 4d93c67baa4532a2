// Stand-in for Windows Phone's Microsoft.Phone.Tasks.MarketplaceDetailTask (shown: recorded by the host and printed as [launched]).
using System;

namespace Microsoft.Phone.Tasks
{
    public sealed class MarketplaceDetailTask
    {
        public string ContentIdentifier { get; set; }

        public MarketplaceContentType ContentType { get; set; }

        public void Show()
        {
            StandIn.WindowsPhone.PhoneHost.RecordLaunch("MarketplaceDetailTask", "ContentIdentifier=" + ContentIdentifier + " ContentType=" + ContentType);
        }
    }
}
