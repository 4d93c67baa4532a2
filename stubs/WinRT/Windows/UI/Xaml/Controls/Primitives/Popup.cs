// Stand-in for Windows.UI.Xaml.Controls.Primitives.Popup (Windows Runtime) (an open popup's child is shown above the page).
using System;
using System.Collections.Generic;
using Windows.UI.Xaml.Markup;

namespace Windows.UI.Xaml.Controls.Primitives
{
    [ContentProperty("Child")]
    public sealed class Popup : FrameworkElement
    {
        public static readonly DependencyProperty ChildProperty =
            DependencyProperty.Register("Child", typeof(UIElement), typeof(Popup), new PropertyMetadata(null, OnChildChanged));

        public static readonly DependencyProperty IsOpenProperty =
            DependencyProperty.Register("IsOpen", typeof(bool), typeof(Popup), new PropertyMetadata(false, OnIsOpenChanged));

        public static readonly DependencyProperty HorizontalOffsetProperty =
            DependencyProperty.Register("HorizontalOffset", typeof(double), typeof(Popup), null);

        public static readonly DependencyProperty VerticalOffsetProperty =
            DependencyProperty.Register("VerticalOffset", typeof(double), typeof(Popup), null);

        /// <summary>Whether a tap outside the popup closes it (recorded; there is no pointer input here).</summary>
        public bool IsLightDismissEnabled { get; set; }

        public UIElement Child
        {
            get => (UIElement)GetValue(ChildProperty);
            set => SetValue(ChildProperty, value);
        }

        public bool IsOpen
        {
            get => (bool)GetValue(IsOpenProperty);
            set => SetValue(IsOpenProperty, value);
        }

        public double HorizontalOffset
        {
            get => (double)GetValue(HorizontalOffsetProperty);
            set => SetValue(HorizontalOffsetProperty, value);
        }

        public double VerticalOffset
        {
            get => (double)GetValue(VerticalOffsetProperty);
            set => SetValue(VerticalOffsetProperty, value);
        }

        public event EventHandler<object> Opened;

        public event EventHandler<object> Closed;

        internal override bool IsLiveForChildren => IsOpen;

        /// <summary>A closed popup shows nothing in the page (an open one is listed above it).</summary>
        internal override bool IsVisibleElement => base.IsVisibleElement && IsOpen;

        internal override IEnumerable<UIElement> VisualChildren
        {
            get
            {
                if (Child != null) yield return Child;
            }
        }

        private static void OnChildChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (e.OldValue as UIElement)?.SetVisualParent(null);
            (e.NewValue as UIElement)?.SetVisualParent((UIElement)d);
        }

        private static void OnIsOpenChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var popup = (Popup)d;
            bool open = (bool)e.NewValue;
            if (open) StandIn.WinRT.PopupTracker.Opened(popup);
            else StandIn.WinRT.PopupTracker.Closed(popup);
            (popup.Child as FrameworkElement)?.SetLive(open);
            if (open) popup.Opened?.Invoke(popup, null);
            else popup.Closed?.Invoke(popup, null);
        }
    }
}
