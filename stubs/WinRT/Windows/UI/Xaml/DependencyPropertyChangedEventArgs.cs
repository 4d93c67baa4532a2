// Stand-in for Windows.UI.Xaml.DependencyPropertyChangedEventArgs. (Windows Runtime)
using System;
namespace Windows.UI.Xaml
{
    public class DependencyPropertyChangedEventArgs : EventArgs
    {
        public DependencyPropertyChangedEventArgs(DependencyProperty property, object oldValue, object newValue)
        {
            Property = property;
            OldValue = oldValue;
            NewValue = newValue;
        }

        public DependencyProperty Property { get; }

        public object OldValue { get; }

        public object NewValue { get; }
    }
}
