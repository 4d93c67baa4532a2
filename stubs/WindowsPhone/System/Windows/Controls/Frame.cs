// Stand-in for Silverlight's System.Windows.Controls.Frame: page navigation (queued on the UI thread as on the phone), URI mapping,
// page creation from the .xaml's x:Class, back stack keeping page instances, navigation events in the phone's order.
using System.Collections.Generic;
using System.Linq;
using System.Windows.Navigation;
using StandIn.WindowsPhone;

namespace System.Windows.Controls
{
    public class Frame : ContentControl
    {
        private readonly List<JournalEntry> _backStack = new List<JournalEntry>();
        private NavigationService _service;
        private int _pending;

        public Frame()
        {
        }

        public UriMapperBase UriMapper { get; set; }

        public Uri Source { get; set; }

        public Uri CurrentSource { get; private set; }

        public bool CanGoBack => _backStack.Count > 0;

        public bool CanGoForward => false;

        public event NavigatedEventHandler Navigated;

        public event NavigatingCancelEventHandler Navigating;

        public event NavigationFailedEventHandler NavigationFailed;

        public event NavigationStoppedEventHandler NavigationStopped;

        public event EventHandler<FragmentNavigationEventArgs> FragmentNavigation;

        internal event EventHandler<JournalEntryRemovedEventArgs> JournalEntryRemovedInternal;

        /// <summary>Most recent first.</summary>
        internal IEnumerable<JournalEntry> BackStackInternal => Enumerable.Reverse(_backStack).ToList();

        internal NavigationService Service => _service ??= new NavigationService(this);

        /// <summary>True while a navigation is queued or running.</summary>
        internal bool IsNavigating => _pending > 0;

        public bool Navigate(Uri source)
        {
            if (source == null) throw new ArgumentNullException(nameof(source));
            _pending++;
            Dispatcher.BeginInvoke(new Action(() =>
            {
                try { Run(source, NavigationMode.New, null); } finally { _pending--; }
            }));
            return true;
        }

        public void GoBack()
        {
            if (!CanGoBack) throw new InvalidOperationException("No entries in back stack.");
            var entry = _backStack[_backStack.Count - 1];
            _pending++;
            Dispatcher.BeginInvoke(new Action(() =>
            {
                try { Run(entry.Source, NavigationMode.Back, entry); } finally { _pending--; }
            }));
        }

        public void GoForward()
        {
            throw new InvalidOperationException("No entries in forward stack.");
        }

        public void StopLoading()
        {
        }

        internal JournalEntry RemoveBackEntryInternal()
        {
            if (_backStack.Count == 0) return null;
            var entry = _backStack[_backStack.Count - 1];
            _backStack.RemoveAt(_backStack.Count - 1);
            var args = new JournalEntryRemovedEventArgs(entry);
            JournalEntryRemovedInternal?.Invoke(this, args);
            (entry.Content as Microsoft.Phone.Controls.PhoneApplicationPage)?.CallRemovedFromJournal(args);
            return entry;
        }

        internal virtual void OnNavigatedInternal(NavigationEventArgs e)
        {
        }

        private void Run(Uri uri, NavigationMode mode, JournalEntry backEntry)
        {
            var current = Content as Page;
            var navigating = new NavigatingCancelEventArgs(uri, mode);
            Navigating?.Invoke(this, navigating);
            if (!navigating.Cancel) current?.CallNavigatingFrom(navigating);
            if (navigating.Cancel)
            {
                NavigationStopped?.Invoke(this, new NavigationEventArgs(null, uri, mode, true));
                return;
            }
            var mapped = mode == NavigationMode.Back ? uri : (UriMapper?.MapUri(uri) ?? uri);
            object content;
            if (backEntry != null)
            {
                content = backEntry.Content;
            }
            else
            {
                try
                {
                    content = PageLocator.CreatePage(mapped);
                }
                catch (Exception ex)
                {
                    var inner = ex is System.Reflection.TargetInvocationException tie && tie.InnerException != null ? tie.InnerException : ex;
                    var failed = new NavigationFailedEventArgs(uri, inner);
                    NavigationFailed?.Invoke(this, failed);
                    if (!failed.Handled) throw new InvalidOperationException("Navigation to " + uri + " failed: " + inner.Message, inner);
                    return;
                }
            }
            if (mode == NavigationMode.Back)
            {
                _backStack.Remove(backEntry);
            }
            else if (current != null && CurrentSource != null)
            {
                _backStack.Add(new JournalEntry(CurrentSource, current));
            }
            var args = new NavigationEventArgs(content, uri, mode, true);
            current?.CallNavigatedFrom(args);
            if (content is Page page)
            {
                page.NavigationService = Service;
                if (backEntry == null) page.NavigationContext = NavigationContext.FromUri(mapped);
            }
            Content = content;
            CurrentSource = uri;
            Source = uri;
            OnNavigatedInternal(args);
            Navigated?.Invoke(this, args);
            (content as Page)?.CallNavigatedTo(args);
            string text = mapped.OriginalString;
            int hash = text.IndexOf('#');
            if (hash >= 0)
            {
                var fragment = new FragmentNavigationEventArgs(text.Substring(hash + 1));
                FragmentNavigation?.Invoke(this, fragment);
                (content as Page)?.CallFragmentNavigation(fragment);
            }
        }
    }
}
