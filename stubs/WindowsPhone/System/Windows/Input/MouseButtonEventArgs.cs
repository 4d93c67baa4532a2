// Stand-in for Silverlight's System.Windows.Input.MouseButtonEventArgs.
namespace System.Windows.Input
{
    public sealed class MouseButtonEventArgs : MouseEventArgs
    {
        public bool Handled { get; set; }

        public int ClickCount => 1;
    }
}
