// Stand-in for Windows.UI.Xaml.Controls.Primitives.RangeBaseValueChangedEventArgs (Windows Runtime).
namespace Windows.UI.Xaml.Controls.Primitives
{
    public sealed class RangeBaseValueChangedEventArgs : RoutedEventArgs
    {
        internal RangeBaseValueChangedEventArgs(double oldValue, double newValue)
        {
            OldValue = oldValue;
            NewValue = newValue;
        }

        public double OldValue { get; }

        public double NewValue { get; }
    }
}
