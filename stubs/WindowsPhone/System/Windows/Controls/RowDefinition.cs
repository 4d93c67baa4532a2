// Stand-in for Silverlight's System.Windows.Controls.RowDefinition.
namespace System.Windows.Controls
{
    public sealed class RowDefinition : DependencyObject
    {
        public static readonly DependencyProperty HeightProperty =
            DependencyProperty.Register("Height", typeof(GridLength), typeof(RowDefinition), new PropertyMetadata(new GridLength(1, GridUnitType.Star)));

        public GridLength Height
        {
            get => (GridLength)GetValue(HeightProperty);
            set => SetValue(HeightProperty, value);
        }

        public double MinHeight { get; set; }

        public double MaxHeight { get; set; } = double.PositiveInfinity;

        public double ActualHeight => Height.IsAbsolute ? Height.Value : 0;
    }
}
