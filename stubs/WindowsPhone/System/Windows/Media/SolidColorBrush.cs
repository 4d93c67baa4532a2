// Stand-in for Silverlight's System.Windows.Media.SolidColorBrush.
namespace System.Windows.Media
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
