// Stand-in for Silverlight's System.Windows.Input.KeyEventArgs.
namespace System.Windows.Input
{
    public sealed class KeyEventArgs : RoutedEventArgs
    {
        internal KeyEventArgs(Key key)
        {
            Key = key;
        }

        public Key Key { get; }

        public int PlatformKeyCode => Key == Key.Enter ? 13 : Key == Key.Back ? 8 : Key == Key.Space ? 32 : Key == Key.Tab ? 9 : (int)Key;

        public bool Handled { get; set; }
    }
}
