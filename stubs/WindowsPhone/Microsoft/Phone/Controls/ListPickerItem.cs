// Stand-in for the phone toolkit's Microsoft.Phone.Controls.ListPickerItem.
using System.Windows;
using System.Windows.Controls;

namespace Microsoft.Phone.Controls
{
    public class ListPickerItem : ContentControl
    {
        public static readonly DependencyProperty IsSelectedProperty =
            DependencyProperty.Register("IsSelected", typeof(bool), typeof(ListPickerItem), null);

        public bool IsSelected
        {
            get => (bool)GetValue(IsSelectedProperty);
            set => SetValue(IsSelectedProperty, value);
        }
    }
}
