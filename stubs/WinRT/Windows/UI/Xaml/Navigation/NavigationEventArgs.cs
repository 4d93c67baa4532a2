// Stand-in for Windows.UI.Xaml.Navigation.NavigationEventArgs (Windows Runtime).
using System;

namespace Windows.UI.Xaml.Navigation
{
    public sealed class NavigationEventArgs
    {
        internal NavigationEventArgs(object content, NavigationMode mode, object parameter, Type sourcePageType)
        {
            this.Content = content;
            this.NavigationMode = mode;
            this.Parameter = parameter;
            this.SourcePageType = sourcePageType;
        }

        public object Content { get; private set; }

        public NavigationMode NavigationMode { get; private set; }

        public object Parameter { get; private set; }

        public Type SourcePageType { get; private set; }

        public Uri Uri { get; set; }
    }
}
