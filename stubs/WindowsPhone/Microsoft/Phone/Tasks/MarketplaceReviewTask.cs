// Stand-in for Windows Phone's Microsoft.Phone.Tasks.MarketplaceReviewTask (shown: recorded by the host and printed as [launched]).
using System;

namespace Microsoft.Phone.Tasks
{
    public sealed class MarketplaceReviewTask
    {
        public void Show()
        {
            StandIn.WindowsPhone.PhoneHost.RecordLaunch("MarketplaceReviewTask", "");
        }
    }
}
