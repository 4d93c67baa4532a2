// Stand-in for Windows.UI.Xaml.Navigation.NavigatingCancelEventArgs (Windows Runtime).
using System;

namespace Windows.UI.Xaml.Navigation
{
    public sealed class NavigatingCancelEventArgs
    {
        internal NavigatingCancelEventArgs(NavigationMode mode, Type sourcePageType, object parameter)
        {
            this.NavigationMode = mode;
            this.SourcePageType = sourcePageType;
            this.Parameter = parameter;
        }

        public bool Cancel { get; set; }

        public NavigationMode NavigationMode { get; private set; }

        public Type SourcePageType { get; private set; }

        public object Parameter { get; private set; }
    }
}
