// Stand-in for Windows.UI.Xaml.Controls.ColumnDefinition. (Windows Runtime)
using System;
namespace Windows.UI.Xaml.Controls
{
    public sealed class ColumnDefinition : DependencyObject
    {
        public static readonly DependencyProperty WidthProperty =
            DependencyProperty.Register("Width", typeof(GridLength), typeof(ColumnDefinition), new PropertyMetadata(new GridLength(1, GridUnitType.Star)));

        public GridLength Width
        {
            get => (GridLength)GetValue(WidthProperty);
            set => SetValue(WidthProperty, value);
        }

        public double MinWidth { get; set; }

        public double MaxWidth { get; set; } = double.PositiveInfinity;

        public double ActualWidth => Width.IsAbsolute ? Width.Value : 0;
    }
}
