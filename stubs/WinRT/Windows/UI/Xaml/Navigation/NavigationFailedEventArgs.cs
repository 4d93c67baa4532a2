// Stand-in for Windows.UI.Xaml.Navigation.NavigationFailedEventArgs (Windows Runtime).
using System;

namespace Windows.UI.Xaml.Navigation
{
    public sealed class NavigationFailedEventArgs
    {
        internal NavigationFailedEventArgs(Type sourcePageType, Exception exception)
        {
            this.SourcePageType = sourcePageType;
            this.Exception = exception;
        }

        public Type SourcePageType { get; private set; }

        public Exception Exception { get; private set; }

        public bool Handled { get; set; }
    }
}
