// Stand-in for Windows.UI.Xaml.Controls.ListBoxItem (Windows Runtime) (a tap selects it in its list).
using System;
namespace Windows.UI.Xaml.Controls
{
    public class ListBoxItem : ContentControl
    {
        public static readonly DependencyProperty IsSelectedProperty =
            DependencyProperty.Register("IsSelected", typeof(bool), typeof(ListBoxItem), null);

        public bool IsSelected
        {
            get => (bool)GetValue(IsSelectedProperty);
            set => SetValue(IsSelectedProperty, value);
        }

        internal override void OnTapInternal(Windows.UI.Xaml.Input.TappedRoutedEventArgs args)
        {
            base.OnTapInternal(args);
            if (VisualParent is ListBox list)
            {
                int index = list.Containers.IndexOf(this);
                if (index >= 0) list.Select(index);
            }
        }
    }
}
