// Stand-in for Windows.UI.Xaml.Controls.WebViewNavigationFailedEventArgs (Windows Runtime).
using System;
using Windows.Web;

namespace Windows.UI.Xaml.Controls
{
    public sealed class WebViewNavigationFailedEventArgs
    {
        internal WebViewNavigationFailedEventArgs(Uri uri, WebErrorStatus status)
        {
            Uri = uri;
            WebErrorStatus = status;
        }

        public Uri Uri { get; }

        public WebErrorStatus WebErrorStatus { get; }
    }
}
