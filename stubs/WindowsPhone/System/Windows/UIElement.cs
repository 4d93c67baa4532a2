// Stand-in for Silverlight's System.Windows.UIElement: visibility, opacity, input events (routed up the tree), the visual tree links.
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using System.Windows.Media;

namespace System.Windows
{
    public abstract class UIElement : DependencyObject
    {
        public static readonly DependencyProperty VisibilityProperty =
            DependencyProperty.Register("Visibility", typeof(Visibility), typeof(UIElement), new PropertyMetadata(Visibility.Visible));

        public static readonly DependencyProperty OpacityProperty =
            DependencyProperty.Register("Opacity", typeof(double), typeof(UIElement), new PropertyMetadata(1.0));

        public static readonly DependencyProperty IsHitTestVisibleProperty =
            DependencyProperty.Register("IsHitTestVisible", typeof(bool), typeof(UIElement), new PropertyMetadata(true));

        public static readonly DependencyProperty RenderTransformProperty =
            DependencyProperty.Register("RenderTransform", typeof(Transform), typeof(UIElement), null);

        public static readonly DependencyProperty RenderTransformOriginProperty =
            DependencyProperty.Register("RenderTransformOrigin", typeof(Point), typeof(UIElement), null);

        public static readonly DependencyProperty ProjectionProperty =
            DependencyProperty.Register("Projection", typeof(Projection), typeof(UIElement), null);

        public static readonly DependencyProperty ClipProperty =
            DependencyProperty.Register("Clip", typeof(Geometry), typeof(UIElement), null);

        public static readonly DependencyProperty CacheModeProperty =
            DependencyProperty.Register("CacheMode", typeof(CacheMode), typeof(UIElement), null);

        public static readonly DependencyProperty OpacityMaskProperty =
            DependencyProperty.Register("OpacityMask", typeof(Brush), typeof(UIElement), null);

        public static readonly DependencyProperty UseLayoutRoundingProperty =
            DependencyProperty.Register("UseLayoutRounding", typeof(bool), typeof(UIElement), new PropertyMetadata(true));

        public Visibility Visibility
        {
            get => (Visibility)GetValue(VisibilityProperty);
            set => SetValue(VisibilityProperty, value);
        }

        public double Opacity
        {
            get => (double)GetValue(OpacityProperty);
            set => SetValue(OpacityProperty, value);
        }

        public bool IsHitTestVisible
        {
            get => (bool)GetValue(IsHitTestVisibleProperty);
            set => SetValue(IsHitTestVisibleProperty, value);
        }

        public Transform RenderTransform
        {
            get => (Transform)GetValue(RenderTransformProperty);
            set => SetValue(RenderTransformProperty, value);
        }

        public Point RenderTransformOrigin
        {
            get => (Point)GetValue(RenderTransformOriginProperty);
            set => SetValue(RenderTransformOriginProperty, value);
        }

        public Projection Projection
        {
            get => (Projection)GetValue(ProjectionProperty);
            set => SetValue(ProjectionProperty, value);
        }

        public Geometry Clip
        {
            get => (Geometry)GetValue(ClipProperty);
            set => SetValue(ClipProperty, value);
        }

        public CacheMode CacheMode
        {
            get => (CacheMode)GetValue(CacheModeProperty);
            set => SetValue(CacheModeProperty, value);
        }

        public Brush OpacityMask
        {
            get => (Brush)GetValue(OpacityMaskProperty);
            set => SetValue(OpacityMaskProperty, value);
        }

        public bool UseLayoutRounding
        {
            get => (bool)GetValue(UseLayoutRoundingProperty);
            set => SetValue(UseLayoutRoundingProperty, value);
        }

        public Size DesiredSize { get; private set; }

        public Size RenderSize => new Size((this as FrameworkElement)?.ActualWidth ?? 0, (this as FrameworkElement)?.ActualHeight ?? 0);

        public event EventHandler<GestureEventArgs> Tap;

        public event EventHandler<GestureEventArgs> DoubleTap;

        public event EventHandler<GestureEventArgs> Hold;

        public event RoutedEventHandler GotFocus;

        public event RoutedEventHandler LostFocus;

        public event KeyEventHandler KeyDown;

        public event KeyEventHandler KeyUp;

        public event MouseButtonEventHandler MouseLeftButtonDown;

        public event MouseButtonEventHandler MouseLeftButtonUp;

        public event MouseEventHandler MouseMove;

        public event MouseEventHandler MouseEnter;

        public event MouseEventHandler MouseLeave;

        public event MouseEventHandler LostMouseCapture;

        public event EventHandler<ManipulationStartedEventArgs> ManipulationStarted;

        public event EventHandler<ManipulationDeltaEventArgs> ManipulationDelta;

        public event EventHandler<ManipulationCompletedEventArgs> ManipulationCompleted;

        public void Measure(Size availableSize)
        {
            DesiredSize = MeasureCore(availableSize);
        }

        internal virtual Size MeasureCore(Size availableSize) => new Size(0, 0);

        public void Arrange(Rect finalRect)
        {
            ArrangeCore(finalRect);
        }

        internal virtual void ArrangeCore(Rect finalRect)
        {
        }

        public void InvalidateMeasure()
        {
        }

        public void InvalidateArrange()
        {
        }

        public void UpdateLayout()
        {
        }

        public bool CaptureMouse() => true;

        public void ReleaseMouseCapture()
        {
        }

        public GeneralTransform TransformToVisual(UIElement visual) => new MatrixTransform();

        protected virtual System.Windows.Automation.Peers.AutomationPeer OnCreateAutomationPeer() => null;

        /// <summary>Raises Tap on this element and its ancestors until one handles it (as the phone's touch input does).</summary>
        internal void RaiseTap()
        {
            var args = new GestureEventArgs { OriginalSource = this };
            for (var element = this; element != null && !args.Handled; element = element.VisualParent)
            {
                element.OnTapInternal(args);
                element.Tap?.Invoke(element, args);
            }
        }

        internal virtual void OnTapInternal(GestureEventArgs args)
        {
        }

        internal void RaiseHold()
        {
            var args = new GestureEventArgs { OriginalSource = this };
            for (var element = this; element != null && !args.Handled; element = element.VisualParent)
            {
                element.Hold?.Invoke(element, args);
            }
        }

        internal void RaiseGotFocus()
        {
            var args = new RoutedEventArgs { OriginalSource = this };
            for (var element = this; element != null; element = element.VisualParent)
            {
                element.OnGotFocusInternal(args);
                element.GotFocus?.Invoke(element, args);
            }
        }

        internal void RaiseLostFocus()
        {
            var args = new RoutedEventArgs { OriginalSource = this };
            for (var element = this; element != null; element = element.VisualParent)
            {
                element.OnLostFocusInternal(args);
                element.LostFocus?.Invoke(element, args);
            }
        }

        internal override void OnFocusChanged(bool focused)
        {
            if (focused) RaiseGotFocus();
            else RaiseLostFocus();
        }

        internal virtual void OnGotFocusInternal(RoutedEventArgs e)
        {
        }

        internal virtual void OnLostFocusInternal(RoutedEventArgs e)
        {
        }

        internal void RaiseKey(Key key, bool down)
        {
            var args = new KeyEventArgs(key) { OriginalSource = this };
            for (var element = this; element != null && !args.Handled; element = element.VisualParent)
            {
                element.OnKeyInternal(args, down);
                (down ? element.KeyDown : element.KeyUp)?.Invoke(element, args);
            }
        }

        internal virtual void OnKeyInternal(KeyEventArgs args, bool down)
        {
        }

        internal override bool IsVisibleElement => Visibility == Visibility.Visible;

        internal bool HasTapHandler => Tap != null;
    }
}
