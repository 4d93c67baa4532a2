// Stand-in for Windows Phone's Microsoft.Phone.Controls.NavigatingEventArgs (WebBrowser).
using System;
using System.ComponentModel;

namespace Microsoft.Phone.Controls
{
    public class NavigatingEventArgs : CancelEventArgs
    {
        internal NavigatingEventArgs(Uri uri)
        {
            Uri = uri;
        }

        public Uri Uri { get; }
    }
}
