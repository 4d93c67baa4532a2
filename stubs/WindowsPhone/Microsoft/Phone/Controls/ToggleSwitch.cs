// Stand-in for the phone toolkit's Microsoft.Phone.Controls.ToggleSwitch (a tap toggles IsChecked; content says On/Off).
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Microsoft.Phone.Controls
{
    public class ToggleSwitch : ContentControl
    {
        public static readonly DependencyProperty HeaderProperty =
            DependencyProperty.Register("Header", typeof(object), typeof(ToggleSwitch), null);

        public static readonly DependencyProperty HeaderTemplateProperty =
            DependencyProperty.Register("HeaderTemplate", typeof(DataTemplate), typeof(ToggleSwitch), null);

        public static readonly DependencyProperty SwitchForegroundProperty =
            DependencyProperty.Register("SwitchForeground", typeof(Brush), typeof(ToggleSwitch), null);

        public static readonly DependencyProperty IsCheckedProperty =
            DependencyProperty.Register("IsChecked", typeof(bool?), typeof(ToggleSwitch), new PropertyMetadata(false, OnIsCheckedChanged));

        public ToggleSwitch()
        {
            Content = "Off";
        }

        public object Header
        {
            get => GetValue(HeaderProperty);
            set => SetValue(HeaderProperty, value);
        }

        public DataTemplate HeaderTemplate
        {
            get => (DataTemplate)GetValue(HeaderTemplateProperty);
            set => SetValue(HeaderTemplateProperty, value);
        }

        public Brush SwitchForeground
        {
            get => (Brush)GetValue(SwitchForegroundProperty);
            set => SetValue(SwitchForegroundProperty, value);
        }

        public bool? IsChecked
        {
            get => (bool?)GetValue(IsCheckedProperty);
            set => SetValue(IsCheckedProperty, value);
        }

        public event EventHandler<RoutedEventArgs> Checked;

        public event EventHandler<RoutedEventArgs> Unchecked;

        public event EventHandler<RoutedEventArgs> Indeterminate;

        public event EventHandler<RoutedEventArgs> Click;

        internal override void OnTapInternal(System.Windows.Input.GestureEventArgs args)
        {
            base.OnTapInternal(args);
            if (!IsEnabled || args.Handled) return;
            args.Handled = true;
            IsChecked = IsChecked != true;
            Click?.Invoke(this, new RoutedEventArgs { OriginalSource = this });
        }

        private static void OnIsCheckedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var toggle = (ToggleSwitch)d;
            var value = (bool?)e.NewValue;
            if (toggle.Content == null || toggle.Content as string == "On" || toggle.Content as string == "Off") toggle.Content = value == true ? "On" : "Off";
            var args = new RoutedEventArgs { OriginalSource = toggle };
            if (value == true) toggle.Checked?.Invoke(toggle, args);
            else if (value == false) toggle.Unchecked?.Invoke(toggle, args);
            else toggle.Indeterminate?.Invoke(toggle, args);
        }
    }
}
