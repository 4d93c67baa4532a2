// Stand-in for Windows Phone's Microsoft.Phone.Tasks.SearchTask (shown: recorded by the host and printed as [launched]).
using System;

namespace Microsoft.Phone.Tasks
{
    public sealed class SearchTask
    {
        public string SearchQuery { get; set; }

        public void Show()
        {
            StandIn.WindowsPhone.PhoneHost.RecordLaunch("SearchTask", "SearchQuery=" + SearchQuery);
        }
    }
}
