// Stand-in for Windows.UI.Xaml.RoutedPropertyChangedEventArgs (Windows Runtime)<T>.
using System;
namespace Windows.UI.Xaml
{
    public class RoutedPropertyChangedEventArgs<T> : RoutedEventArgs
    {
        public RoutedPropertyChangedEventArgs(T oldValue, T newValue)
        {
            OldValue = oldValue;
            NewValue = newValue;
        }

        public T OldValue { get; }

        public T NewValue { get; }
    }
}
