// Stand-in for Silverlight's System.Windows.Controls.Primitives.ToggleButton (a click toggles IsChecked; Checked/Unchecked raised).
namespace System.Windows.Controls.Primitives
{
    public class ToggleButton : ButtonBase
    {
        public static readonly DependencyProperty IsCheckedProperty =
            DependencyProperty.Register("IsChecked", typeof(bool?), typeof(ToggleButton), new PropertyMetadata(false, OnIsCheckedChanged));

        public static readonly DependencyProperty IsThreeStateProperty =
            DependencyProperty.Register("IsThreeState", typeof(bool), typeof(ToggleButton), null);

        public bool? IsChecked
        {
            get => (bool?)GetValue(IsCheckedProperty);
            set => SetValue(IsCheckedProperty, value);
        }

        public bool IsThreeState
        {
            get => (bool)GetValue(IsThreeStateProperty);
            set => SetValue(IsThreeStateProperty, value);
        }

        public event RoutedEventHandler Checked;

        public event RoutedEventHandler Unchecked;

        public event RoutedEventHandler Indeterminate;

        protected override void OnClick()
        {
            OnToggle();
            base.OnClick();
        }

        protected internal virtual void OnToggle()
        {
            if (IsChecked == true) IsChecked = IsThreeState ? (bool?)null : false;
            else IsChecked = IsChecked.HasValue;
        }

        protected virtual void OnChecked(RoutedEventArgs e) => Checked?.Invoke(this, e);

        protected virtual void OnUnchecked(RoutedEventArgs e) => Unchecked?.Invoke(this, e);

        protected virtual void OnIndeterminate(RoutedEventArgs e) => Indeterminate?.Invoke(this, e);

        private static void OnIsCheckedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var button = (ToggleButton)d;
            var args = new RoutedEventArgs { OriginalSource = button };
            var value = (bool?)e.NewValue;
            if (value == true) button.OnChecked(args);
            else if (value == false) button.OnUnchecked(args);
            else button.OnIndeterminate(args);
        }
    }
}
