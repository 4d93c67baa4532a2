// Stand-in for the Silverlight toolkit's System.Windows.Controls.RoutedPropertyChangingEventArgs<T>.
namespace System.Windows.Controls
{
    public class RoutedPropertyChangingEventArgs<T> : RoutedEventArgs
    {
        public RoutedPropertyChangingEventArgs(DependencyProperty property, T oldValue, T newValue, bool isCancelable)
        {
            Property = property;
            OldValue = oldValue;
            NewValue = newValue;
            IsCancelable = isCancelable;
        }

        public DependencyProperty Property { get; }

        public T OldValue { get; }

        public T NewValue { get; }

        public bool IsCancelable { get; }

        public bool Cancel { get; set; }
    }
}
