// Stand-in for the phone toolkit's Microsoft.Phone.Controls.ContextMenu: opened by holding its owner (the launcher's `hold NAME`);
// shown in a popup whose items are tapped by their header; back closes it.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Microsoft.Phone.Controls
{
    public class ContextMenu : ItemsControl
    {
        public static readonly DependencyProperty IsOpenProperty =
            DependencyProperty.Register("IsOpen", typeof(bool), typeof(ContextMenu), new PropertyMetadata(false, OnIsOpenChanged));

        public static readonly DependencyProperty IsZoomEnabledProperty =
            DependencyProperty.Register("IsZoomEnabled", typeof(bool), typeof(ContextMenu), new PropertyMetadata(true));

        public static readonly DependencyProperty IsFadeEnabledProperty =
            DependencyProperty.Register("IsFadeEnabled", typeof(bool), typeof(ContextMenu), new PropertyMetadata(true));

        public static readonly DependencyProperty VerticalOffsetProperty =
            DependencyProperty.Register("VerticalOffset", typeof(double), typeof(ContextMenu), null);

        public static readonly DependencyProperty RegionOfInterestProperty =
            DependencyProperty.Register("RegionOfInterest", typeof(Rect?), typeof(ContextMenu), null);

        private Popup _popup;

        public bool IsOpen
        {
            get => (bool)GetValue(IsOpenProperty);
            set => SetValue(IsOpenProperty, value);
        }

        public bool IsZoomEnabled
        {
            get => (bool)GetValue(IsZoomEnabledProperty);
            set => SetValue(IsZoomEnabledProperty, value);
        }

        public bool IsFadeEnabled
        {
            get => (bool)GetValue(IsFadeEnabledProperty);
            set => SetValue(IsFadeEnabledProperty, value);
        }

        public double VerticalOffset
        {
            get => (double)GetValue(VerticalOffsetProperty);
            set => SetValue(VerticalOffsetProperty, value);
        }

        public Rect? RegionOfInterest
        {
            get => (Rect?)GetValue(RegionOfInterestProperty);
            set => SetValue(RegionOfInterestProperty, value);
        }

        /// <summary>The element the menu belongs to.</summary>
        public DependencyObject Owner { get; internal set; }

        public event RoutedEventHandler Opened;

        public event RoutedEventHandler Closed;

        protected virtual void OnOpened(RoutedEventArgs e) => Opened?.Invoke(this, e);

        protected virtual void OnClosed(RoutedEventArgs e) => Closed?.Invoke(this, e);

        internal void Close() => IsOpen = false;

        private static void OnIsOpenChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var menu = (ContextMenu)d;
            if ((bool)e.NewValue)
            {
                menu._popup = new Popup { Child = menu };
                StandIn.WindowsPhone.BackHandlers.Register(menu._popup, () =>
                {
                    menu.IsOpen = false;
                    return true;
                });
                if (menu.Owner is FrameworkElement owner && menu.ReadLocalValue(DataContextProperty) == DependencyProperty.UnsetValue)
                {
                    menu.DataContext = owner.DataContext;
                }
                menu._popup.IsOpen = true;
                menu.OnOpened(new RoutedEventArgs { OriginalSource = menu });
            }
            else if (menu._popup != null)
            {
                var popup = menu._popup;
                menu._popup = null;
                StandIn.WindowsPhone.BackHandlers.Unregister(popup);
                popup.IsOpen = false;
                popup.Child = null;
                menu.OnClosed(new RoutedEventArgs { OriginalSource = menu });
            }
        }
    }
}
