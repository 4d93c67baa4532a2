// Stand-in for Silverlight's System.Windows.Navigation.NavigationService (a page's handle on its frame).
using System.Collections.Generic;
using System.Windows.Controls;

namespace System.Windows.Navigation
{
    public sealed class NavigationService
    {
        private readonly Frame _frame;

        internal NavigationService(Frame frame)
        {
            _frame = frame;
        }

        public bool CanGoBack => _frame.CanGoBack;

        public bool CanGoForward => _frame.CanGoForward;

        public Uri CurrentSource => _frame.CurrentSource;

        public Uri Source
        {
            get => _frame.Source;
            set => _frame.Navigate(value);
        }

        public IEnumerable<JournalEntry> BackStack => _frame.BackStackInternal;

        public event NavigatedEventHandler Navigated
        {
            add => _frame.Navigated += value;
            remove => _frame.Navigated -= value;
        }

        public event NavigatingCancelEventHandler Navigating
        {
            add => _frame.Navigating += value;
            remove => _frame.Navigating -= value;
        }

        public event NavigationFailedEventHandler NavigationFailed
        {
            add => _frame.NavigationFailed += value;
            remove => _frame.NavigationFailed -= value;
        }

        public event NavigationStoppedEventHandler NavigationStopped
        {
            add => _frame.NavigationStopped += value;
            remove => _frame.NavigationStopped -= value;
        }

        public event EventHandler<JournalEntryRemovedEventArgs> JournalEntryRemoved
        {
            add => _frame.JournalEntryRemovedInternal += value;
            remove => _frame.JournalEntryRemovedInternal -= value;
        }

        public bool Navigate(Uri source) => _frame.Navigate(source);

        public void GoBack() => _frame.GoBack();

        public void GoForward() => _frame.GoForward();

        public void StopLoading() => _frame.StopLoading();

        public JournalEntry RemoveBackEntry() => _frame.RemoveBackEntryInternal();
    }
}
