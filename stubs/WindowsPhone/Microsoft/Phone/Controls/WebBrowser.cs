// Stand-in for Windows Phone's Microsoft.Phone.Controls.WebBrowser: Navigate raises Navigating (cancellable), then Navigated and
// LoadCompleted on the UI queue; nothing is fetched or rendered (`show` prints the address).
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;

namespace Microsoft.Phone.Controls
{
    public sealed class WebBrowser : Control
    {
        public static readonly DependencyProperty SourceProperty =
            DependencyProperty.Register("Source", typeof(Uri), typeof(WebBrowser), new PropertyMetadata(null, OnSourceChanged));

        public static readonly DependencyProperty IsScriptEnabledProperty =
            DependencyProperty.Register("IsScriptEnabled", typeof(bool), typeof(WebBrowser), null);

        private readonly List<Uri> _history = new List<Uri>();
        private bool _navigatingFromSource;

        public Uri Source
        {
            get => (Uri)GetValue(SourceProperty);
            set => SetValue(SourceProperty, value);
        }

        public bool IsScriptEnabled
        {
            get => (bool)GetValue(IsScriptEnabledProperty);
            set => SetValue(IsScriptEnabledProperty, value);
        }

        public bool IsGeolocationEnabled { get; set; }

        public string Base { get; set; }

        public bool CanGoBack => _history.Count > 1;

        public bool CanGoForward => false;

        /// <summary>The HTML given to NavigateToString, if that was the last navigation.</summary>
        internal string Html { get; private set; }

        /// <summary>The address shown (for `show`).</summary>
        public object Header => Source?.OriginalString ?? (Html != null ? "(html)" : null);

        public event EventHandler<NavigatingEventArgs> Navigating;

        public event EventHandler<NavigationEventArgs> Navigated;

        public event LoadCompletedEventHandler LoadCompleted;

        public event NavigationFailedEventHandler NavigationFailed;

        public event EventHandler<NotifyEventArgs> ScriptNotify;

        public void Navigate(Uri uri)
        {
            if (uri == null) throw new ArgumentNullException(nameof(uri));
            Dispatcher.BeginInvoke(new Action(() => Go(uri, null)));
        }

        public void NavigateToString(string html)
        {
            Dispatcher.BeginInvoke(new Action(() => Go(null, html ?? "")));
        }

        public void GoBack()
        {
            if (!CanGoBack) throw new InvalidOperationException("No entries in back stack.");
            _history.RemoveAt(_history.Count - 1);
            var previous = _history[_history.Count - 1];
            _history.RemoveAt(_history.Count - 1);
            Navigate(previous);
        }

        public void GoForward()
        {
        }

        public object InvokeScript(string scriptName, params string[] args) => null;

        public string SaveToString() => Html ?? "";

        public void ClearCookiesAsync()
        {
        }

        /// <summary>A page script's window.external.notify (for stand-ins of web pages).</summary>
        internal void RaiseScriptNotify(string value) => ScriptNotify?.Invoke(this, new NotifyEventArgs(value));

        private void Go(Uri uri, string html)
        {
            var navigating = new NavigatingEventArgs(uri);
            Navigating?.Invoke(this, navigating);
            if (navigating.Cancel) return;
            Html = html;
            if (uri != null)
            {
                _history.Add(uri);
                _navigatingFromSource = true;
                try { Source = uri; } finally { _navigatingFromSource = false; }
            }
            var args = new NavigationEventArgs(null, uri);
            Navigated?.Invoke(this, args);
            LoadCompleted?.Invoke(this, args);
        }

        private static void OnSourceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var browser = (WebBrowser)d;
            if (!browser._navigatingFromSource && e.NewValue is Uri uri) browser.Navigate(uri);
        }
    }
}
