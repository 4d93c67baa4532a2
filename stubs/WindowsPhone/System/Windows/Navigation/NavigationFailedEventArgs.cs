// Stand-in for Silverlight's System.Windows.Navigation.NavigationFailedEventArgs.
namespace System.Windows.Navigation
{
    public sealed class NavigationFailedEventArgs : EventArgs
    {
        internal NavigationFailedEventArgs(Uri uri, Exception exception)
        {
            Uri = uri;
            Exception = exception;
        }

        public Uri Uri { get; }

        public Exception Exception { get; }

        public bool Handled { get; set; }
    }
}
