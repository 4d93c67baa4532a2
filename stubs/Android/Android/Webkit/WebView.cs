// Stand-in for android.webkit.WebView: pages are fetched over HTTP (no rendering); `show` tells the URL and the page's
// text and form fields; the launcher's `submit NAME field=value&...` submits the page's form. Redirects and links go
// through the client's ShouldOverrideUrlLoading, as on Android; non-HTTP URLs are only reported to the client.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Android.Content;
using Android.Runtime;
using Android.Util;

namespace Android.Webkit
{
    public class WebView : Android.Widget.FrameLayout, StandIn.Android.IDescribedView
    {
        private static readonly HttpClient Http = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false, UseCookies = true }) { Timeout = TimeSpan.FromSeconds(30) };
        private WebViewClient _client;
        private WebChromeClient _chrome;
        private readonly List<string> _history = new List<string>();
        private string _pageText;
        private string[] _formFields = new string[0];

        public WebView(Context context) : base(context) { }
        public WebView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public WebView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs) { }
        protected WebView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public WebSettings Settings { get; } = new WebSettings();

        public string Url { get; private set; }

        public string Title { get; private set; }

        public int Progress { get; private set; }

        public void SetWebViewClient(WebViewClient client)
        {
            _client = client;
        }

        public void SetWebChromeClient(WebChromeClient client)
        {
            _chrome = client;
        }

        public void LoadUrl(string url)
        {
            StandIn.Android.UiQueue.Post(() => Start(url, HttpMethod.Get, null, false), TimeSpan.Zero, this);
        }

        public void LoadData(string data, string mimeType, string encoding)
        {
            StandIn.Android.UiQueue.Post(() => Show("data:" + mimeType, data), TimeSpan.Zero, this);
        }

        public void LoadDataWithBaseURL(string baseUrl, string data, string mimeType, string encoding, string historyUrl)
        {
            StandIn.Android.UiQueue.Post(() => Show(baseUrl ?? "about:blank", data), TimeSpan.Zero, this);
        }

        /// <summary>The user follows a link of the page to <paramref name="url"/>.</summary>
        public void FollowLink(string url)
        {
            Start(url, HttpMethod.Get, null, true);
        }

        /// <summary>The user fills in the page's form with <paramref name="fields"/> and submits it (POST to the page's URL).</summary>
        public void SubmitForm(IDictionary<string, string> fields)
        {
            if (Url == null) throw new InvalidOperationException("no page is loaded");
            Start(Url, HttpMethod.Post, new FormUrlEncodedContent(fields), false);
        }

        private void Start(string url, HttpMethod method, HttpContent content, bool fromPage)
        {
            if (fromPage && _client != null && _client.ShouldOverrideUrlLoading(this, url)) return;
            Url = url;
            _history.Add(url);
            Progress = 0;
            _pageText = null;
            _formFields = new string[0];
            _client?.OnPageStarted(this, url, null);
            if (!url.StartsWith("http://", StringComparison.OrdinalIgnoreCase) && !url.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
            {
                Finish(url);
                return;
            }
            StandIn.Android.BackgroundWork.Enter();
            Task.Run(async () =>
            {
                try
                {
                    using (var request = new HttpRequestMessage(method, url) { Content = content })
                    {
                        request.Headers.TryAddWithoutValidation("User-Agent", Settings.UserAgentString);
                        using (var response = await Http.SendAsync(request).ConfigureAwait(false))
                        {
                            var body = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                            var location = response.Headers.Location;
                            int status = (int)response.StatusCode;
                            StandIn.Android.UiQueue.Post(() => Received(url, status, location, body), TimeSpan.Zero, this);
                        }
                    }
                }
                catch (Exception ex) when (ex is HttpRequestException || ex is TaskCanceledException)
                {
                    StandIn.Android.UiQueue.Post(() =>
                    {
                        _client?.OnReceivedError(this, ClientError.Connect, ex.Message, url);
                        Finish(url);
                    }, TimeSpan.Zero, this);
                }
                finally
                {
                    StandIn.Android.BackgroundWork.Exit();
                }
            });
        }

        private void Received(string url, int status, Uri location, string body)
        {
            if (status >= 300 && status < 400 && location != null)
            {
                var target = location.IsAbsoluteUri ? location.ToString() : new Uri(new Uri(url), location).ToString();
                Start(target, HttpMethod.Get, null, true);
                return;
            }
            _pageText = status >= 400 ? "HTTP " + status + " " + StripMarkup(body) : StripMarkup(body);
            _formFields = Regex.Matches(body ?? string.Empty, "<input[^>]*name=\"([^\"]+)\"", RegexOptions.IgnoreCase).Cast<Match>().Select(m => m.Groups[1].Value).ToArray();
            var title = Regex.Match(body ?? string.Empty, "<title>(.*?)</title>", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            Title = title.Success ? WebUtility.HtmlDecode(title.Groups[1].Value.Trim()) : null;
            Finish(url);
        }

        private void Show(string url, string data)
        {
            Url = url;
            _history.Add(url);
            _client?.OnPageStarted(this, url, null);
            _pageText = StripMarkup(data);
            Finish(url);
        }

        private void Finish(string url)
        {
            Progress = 100;
            _chrome?.OnProgressChanged(this, 100);
            _client?.OnPageFinished(this, url);
        }

        private static string StripMarkup(string html)
        {
            if (string.IsNullOrEmpty(html)) return string.Empty;
            var text = Regex.Replace(html, "<(script|style)[^>]*>.*?</\\1>", " ", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            text = Regex.Replace(text, "<[^>]+>", " ");
            text = WebUtility.HtmlDecode(text);
            text = Regex.Replace(text, "\\s+", " ").Trim();
            return text.Length > 200 ? text.Substring(0, 200) + "..." : text;
        }

        public bool CanGoBack()
        {
            return _history.Count > 1;
        }

        public void GoBack()
        {
            if (!CanGoBack()) return;
            _history.RemoveAt(_history.Count - 1);
            var previous = _history[_history.Count - 1];
            _history.RemoveAt(_history.Count - 1);
            Start(previous, HttpMethod.Get, null, false);
        }

        public void StopLoading()
        {
        }

        public void Reload()
        {
            if (Url != null) Start(Url, HttpMethod.Get, null, false);
        }

        public void ClearCache(bool includeDiskFiles)
        {
        }

        public void ClearHistory()
        {
            _history.Clear();
        }

        public void EvaluateJavascript(string script, IValueCallback resultCallback)
        {
            resultCallback?.OnReceiveValue(null);
        }

        public void AddJavascriptInterface(Java.Lang.Object obj, string interfaceName)
        {
        }

        public string Describe()
        {
            if (Url == null) return "web page (none)";
            var text = "web page " + Url;
            if (!string.IsNullOrEmpty(_pageText)) text += " \"" + _pageText + "\"";
            if (_formFields.Length > 0) text += " form: " + string.Join(", ", _formFields);
            return text;
        }
    }
}
