// Stand-in for Windows.UI.Xaml.Controls.WebViewNavigationFailedEventHandler (Windows Runtime).
namespace Windows.UI.Xaml.Controls
{
    public delegate void WebViewNavigationFailedEventHandler(object sender, WebViewNavigationFailedEventArgs e);
}
