// Stand-in for Windows.UI.Xaml.Controls.ScrollViewer (Windows Runtime) (offsets kept, ViewChanged raised; no scrolling surface).
using System;
namespace Windows.UI.Xaml.Controls
{
    public sealed class ScrollViewer : ContentControl
    {
        public static readonly DependencyProperty HorizontalScrollBarVisibilityProperty =
            DependencyProperty.RegisterAttached("HorizontalScrollBarVisibility", typeof(ScrollBarVisibility), typeof(ScrollViewer), new PropertyMetadata(ScrollBarVisibility.Disabled));

        public static readonly DependencyProperty VerticalScrollBarVisibilityProperty =
            DependencyProperty.RegisterAttached("VerticalScrollBarVisibility", typeof(ScrollBarVisibility), typeof(ScrollViewer), new PropertyMetadata(ScrollBarVisibility.Visible));

        public static readonly DependencyProperty VerticalOffsetProperty =
            DependencyProperty.Register("VerticalOffset", typeof(double), typeof(ScrollViewer), null);

        public static readonly DependencyProperty HorizontalOffsetProperty =
            DependencyProperty.Register("HorizontalOffset", typeof(double), typeof(ScrollViewer), null);

        public ScrollBarVisibility HorizontalScrollBarVisibility
        {
            get => (ScrollBarVisibility)GetValue(HorizontalScrollBarVisibilityProperty);
            set => SetValue(HorizontalScrollBarVisibilityProperty, value);
        }

        public static readonly DependencyProperty HorizontalScrollModeProperty =
            DependencyProperty.RegisterAttached("HorizontalScrollMode", typeof(ScrollMode), typeof(ScrollViewer), new PropertyMetadata(ScrollMode.Enabled));

        public static readonly DependencyProperty VerticalScrollModeProperty =
            DependencyProperty.RegisterAttached("VerticalScrollMode", typeof(ScrollMode), typeof(ScrollViewer), new PropertyMetadata(ScrollMode.Enabled));

        public ScrollMode HorizontalScrollMode
        {
            get => (ScrollMode)GetValue(HorizontalScrollModeProperty);
            set => SetValue(HorizontalScrollModeProperty, value);
        }

        public ScrollMode VerticalScrollMode
        {
            get => (ScrollMode)GetValue(VerticalScrollModeProperty);
            set => SetValue(VerticalScrollModeProperty, value);
        }

        public ZoomMode ZoomMode { get; set; } = ZoomMode.Enabled;

        public static ScrollMode GetHorizontalScrollMode(DependencyObject element) => (ScrollMode)element.GetValue(HorizontalScrollModeProperty);

        public static void SetHorizontalScrollMode(DependencyObject element, ScrollMode value) => element.SetValue(HorizontalScrollModeProperty, value);

        public static ScrollMode GetVerticalScrollMode(DependencyObject element) => (ScrollMode)element.GetValue(VerticalScrollModeProperty);

        public static void SetVerticalScrollMode(DependencyObject element, ScrollMode value) => element.SetValue(VerticalScrollModeProperty, value);

        public ScrollBarVisibility VerticalScrollBarVisibility
        {
            get => (ScrollBarVisibility)GetValue(VerticalScrollBarVisibilityProperty);
            set => SetValue(VerticalScrollBarVisibilityProperty, value);
        }

        public double VerticalOffset => (double)GetValue(VerticalOffsetProperty);

        public double HorizontalOffset => (double)GetValue(HorizontalOffsetProperty);

        public double ScrollableHeight => 0;

        public double ScrollableWidth => 0;

        public double ViewportHeight => ActualHeight;

        public double ViewportWidth => ActualWidth;

        public double ExtentHeight => ActualHeight;

        public double ExtentWidth => ActualWidth;

        public static ScrollBarVisibility GetHorizontalScrollBarVisibility(DependencyObject element) => (ScrollBarVisibility)element.GetValue(HorizontalScrollBarVisibilityProperty);

        public static void SetHorizontalScrollBarVisibility(DependencyObject element, ScrollBarVisibility value) => element.SetValue(HorizontalScrollBarVisibilityProperty, value);

        public static ScrollBarVisibility GetVerticalScrollBarVisibility(DependencyObject element) => (ScrollBarVisibility)element.GetValue(VerticalScrollBarVisibilityProperty);

        public static void SetVerticalScrollBarVisibility(DependencyObject element, ScrollBarVisibility value) => element.SetValue(VerticalScrollBarVisibilityProperty, value);

        public float ZoomFactor => 1f;

        public event EventHandler<ScrollViewerViewChangedEventArgs> ViewChanged;

        public void ScrollToVerticalOffset(double offset) => ChangeView(null, offset, null);

        public void ScrollToHorizontalOffset(double offset) => ChangeView(offset, null, null);

        /// <summary>Moves the view at once (no animation here) and raises ViewChanged.</summary>
        public bool ChangeView(double? horizontalOffset, double? verticalOffset, float? zoomFactor)
        {
            if (horizontalOffset.HasValue) SetValue(HorizontalOffsetProperty, Math.Max(0, horizontalOffset.Value));
            if (verticalOffset.HasValue) SetValue(VerticalOffsetProperty, Math.Max(0, verticalOffset.Value));
            ViewChanged?.Invoke(this, new ScrollViewerViewChangedEventArgs { OriginalSource = this });
            return true;
        }

        public void InvalidateScrollInfo()
        {
        }
    }
}
