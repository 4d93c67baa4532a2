// Stand-in for Windows Phone's Microsoft.Phone.Tasks.MarketplaceSearchTask (shown: recorded by the host and printed as [launched]).
using System;

namespace Microsoft.Phone.Tasks
{
    public sealed class MarketplaceSearchTask
    {
        public string SearchTerms { get; set; }

        public MarketplaceContentType ContentType { get; set; }

        public void Show()
        {
            StandIn.WindowsPhone.PhoneHost.RecordLaunch("MarketplaceSearchTask", "SearchTerms=" + SearchTerms + " ContentType=" + ContentType);
        }
    }
}
