// Stand-in for Silverlight's System.Windows.Navigation.NavigatingCancelEventArgs.
using System.ComponentModel;

namespace System.Windows.Navigation
{
    public sealed class NavigatingCancelEventArgs : CancelEventArgs
    {
        public NavigatingCancelEventArgs(Uri uri, NavigationMode mode)
        {
            Uri = uri;
            NavigationMode = mode;
        }

        public Uri Uri { get; }

        public NavigationMode NavigationMode { get; }

        public bool IsCancelable { get; internal set; } = true;

        public bool IsNavigationInitiator { get; internal set; } = true;
    }
}
