// Stand-in for Windows.UI.Xaml.Controls.ToggleSwitch (Windows Runtime) (a tap switches IsOn; Toggled raised on each change).
namespace Windows.UI.Xaml.Controls
{
    public class ToggleSwitch : Control
    {
        public static readonly DependencyProperty IsOnProperty =
            DependencyProperty.Register("IsOn", typeof(bool), typeof(ToggleSwitch), new PropertyMetadata(false, OnIsOnChanged));

        public static readonly DependencyProperty HeaderProperty =
            DependencyProperty.Register("Header", typeof(object), typeof(ToggleSwitch), null);

        public static readonly DependencyProperty OnContentProperty =
            DependencyProperty.Register("OnContent", typeof(object), typeof(ToggleSwitch), null);

        public static readonly DependencyProperty OffContentProperty =
            DependencyProperty.Register("OffContent", typeof(object), typeof(ToggleSwitch), null);

        public ToggleSwitch()
        {
            Tapped += (sender, e) =>
            {
                if (IsEnabled)
                {
                    IsOn = !IsOn;
                    e.Handled = true;
                }
            };
        }

        public event RoutedEventHandler Toggled;

        public bool IsOn
        {
            get => (bool)GetValue(IsOnProperty);
            set => SetValue(IsOnProperty, value);
        }

        public object Header
        {
            get => GetValue(HeaderProperty);
            set => SetValue(HeaderProperty, value);
        }

        public object OnContent
        {
            get => GetValue(OnContentProperty);
            set => SetValue(OnContentProperty, value);
        }

        public object OffContent
        {
            get => GetValue(OffContentProperty);
            set => SetValue(OffContentProperty, value);
        }

        protected virtual void OnToggled()
        {
            Toggled?.Invoke(this, new RoutedEventArgs { OriginalSource = this });
        }

        private static void OnIsOnChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((ToggleSwitch)d).OnToggled();
        }
    }
}
