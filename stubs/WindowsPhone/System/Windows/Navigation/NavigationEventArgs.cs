// Stand-in for Silverlight's System.Windows.Navigation.NavigationEventArgs.
namespace System.Windows.Navigation
{
    public class NavigationEventArgs : EventArgs
    {
        public NavigationEventArgs(object content, Uri uri)
        {
            Content = content;
            Uri = uri;
        }

        internal NavigationEventArgs(object content, Uri uri, NavigationMode mode, bool isNavigationInitiator) : this(content, uri)
        {
            NavigationMode = mode;
            IsNavigationInitiator = isNavigationInitiator;
        }

        public object Content { get; }

        public Uri Uri { get; }

        public NavigationMode NavigationMode { get; }

        public bool IsNavigationInitiator { get; } = true;
    }
}
