// Stand-in for Windows.UI.Xaml.Media.SolidColorBrush. (Windows Runtime)
using System;
using Windows.UI;
namespace Windows.UI.Xaml.Media
{
    public sealed class SolidColorBrush : Brush
    {
        public static readonly DependencyProperty ColorProperty =
            DependencyProperty.Register("Color", typeof(Color), typeof(SolidColorBrush), null);

        public SolidColorBrush()
        {
        }

        public SolidColorBrush(Color color)
        {
            Color = color;
        }

        public Color Color
        {
            get => (Color)GetValue(ColorProperty);
            set => SetValue(ColorProperty, value);
        }

        public override string ToString() => Color.ToString();
    }
}
