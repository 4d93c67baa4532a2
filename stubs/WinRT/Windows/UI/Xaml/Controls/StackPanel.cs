// Stand-in for Windows.UI.Xaml.Controls.StackPanel. (Windows Runtime)
using System;
namespace Windows.UI.Xaml.Controls
{
    public class StackPanel : Panel
    {
        public static readonly DependencyProperty OrientationProperty =
            DependencyProperty.Register("Orientation", typeof(Orientation), typeof(StackPanel), null);

        public Orientation Orientation
        {
            get => (Orientation)GetValue(OrientationProperty);
            set => SetValue(OrientationProperty, value);
        }
    }
}
