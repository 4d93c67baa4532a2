// Stand-in for Windows.UI.Xaml.Controls.WebView (Windows Runtime): no browser engine here. Navigate
// fetches the page with HttpClient (following redirects; the page's text is kept in DocumentText),
// then raises LoadCompleted, or NavigationFailed with the web error.
using System;
using System.Net;
using System.Net.Http;
using Windows.Foundation;
using Windows.UI.Xaml.Navigation;
using Windows.Web;

namespace Windows.UI.Xaml.Controls
{
    public sealed class WebView : FrameworkElement
    {
        private static readonly HttpClient Http = new HttpClient();

        public event TypedEventHandler<WebView, WebViewNavigationStartingEventArgs> NavigationStarting;

        public event LoadCompletedEventHandler LoadCompleted;

        public event WebViewNavigationFailedEventHandler NavigationFailed;

        public Uri Source { get; private set; }

        /// <summary>The text of the page shown (for the host).</summary>
        public string DocumentText { get; private set; }

        public async void Navigate(Uri source)
        {
            if (source == null) throw new ArgumentNullException(nameof(source));
            var starting = new WebViewNavigationStartingEventArgs(source);
            NavigationStarting?.Invoke(this, starting);
            if (starting.Cancel) return;
            Source = source;
            try
            {
                using (var response = await Http.GetAsync(source))
                {
                    var final = response.RequestMessage?.RequestUri ?? source;
                    if (!response.IsSuccessStatusCode)
                    {
                        NavigationFailed?.Invoke(this, new WebViewNavigationFailedEventArgs(final, response.StatusCode == HttpStatusCode.NotFound ? WebErrorStatus.NotFound : WebErrorStatus.UnexpectedStatusCode));
                        return;
                    }

                    Source = final;
                    DocumentText = await response.Content.ReadAsStringAsync();
                    LoadCompleted?.Invoke(this, new NavigationEventArgs(null, NavigationMode.New, null, null) { Uri = final });
                }
            }
            catch (HttpRequestException)
            {
                NavigationFailed?.Invoke(this, new WebViewNavigationFailedEventArgs(source, WebErrorStatus.CannotConnect));
            }
        }
    }
}
