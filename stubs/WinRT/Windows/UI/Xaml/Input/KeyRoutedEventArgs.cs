// Stand-in for Windows.UI.Xaml.Input.KeyRoutedEventArgs (Windows Runtime).
using Windows.System;

namespace Windows.UI.Xaml.Input
{
    public sealed class KeyRoutedEventArgs : RoutedEventArgs
    {
        internal KeyRoutedEventArgs(VirtualKey key)
        {
            this.Key = key;
        }

        public bool Handled { get; set; }

        public VirtualKey Key { get; private set; }
    }
}
