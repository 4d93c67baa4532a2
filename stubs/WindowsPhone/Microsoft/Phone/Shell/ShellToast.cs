// Stand-in for Windows Phone's Microsoft.Phone.Shell.ShellToast (printed as [toast]).
using System;

namespace Microsoft.Phone.Shell
{
    public class ShellToast
    {
        public string Title { get; set; }

        public string Content { get; set; }

        public Uri NavigationUri { get; set; }

        public string Sound { get; set; }

        public void Show()
        {
            StandIn.WindowsPhone.PhoneHost.WriteEvent("toast", Title + ": " + Content + (NavigationUri != null ? " -> " + NavigationUri.OriginalString : ""));
        }
    }
}
