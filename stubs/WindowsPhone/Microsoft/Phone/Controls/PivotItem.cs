// Stand-in for Windows Phone's Microsoft.Phone.Controls.PivotItem.
using System.Windows;
using System.Windows.Controls;

namespace Microsoft.Phone.Controls
{
    public class PivotItem : ContentControl
    {
        public static readonly DependencyProperty HeaderProperty =
            DependencyProperty.Register("Header", typeof(object), typeof(PivotItem), null);

        public object Header
        {
            get => GetValue(HeaderProperty);
            set => SetValue(HeaderProperty, value);
        }
    }
}
