// Stand-in for Windows.UI.Xaml.Controls.RowDefinition. (Windows Runtime)
using System;
namespace Windows.UI.Xaml.Controls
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
