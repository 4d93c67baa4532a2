// Stand-in for Windows Phone's System.Windows.Controls.Primitives.ViewportChangedEventArgs.
namespace System.Windows.Controls.Primitives
{
    public sealed class ViewportChangedEventArgs : EventArgs
    {
    }
}
