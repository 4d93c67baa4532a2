// Stand-in for Windows.UI.Xaml.Controls.WebViewNavigationStartingEventArgs (Windows 8.1).
using System;

namespace Windows.UI.Xaml.Controls
{
    public sealed class WebViewNavigationStartingEventArgs
    {
        internal WebViewNavigationStartingEventArgs(Uri uri)
        {
            Uri = uri;
        }

        public Uri Uri { get; }

        public bool Cancel { get; set; }
    }
}
