/*
 * Shows the PIN entry box when the DataContext's IsShowPinEntryVisible turns true and tints the
 * system tray to match. The constructor binds that source property one way onto IsControlVisible.
 * The change callback focuses PinEntryTextBox to bring up the keyboard and picks a dark- or
 * light-theme popup colour for the tray. It restores PhoneBackgroundColor when the value becomes
 * false.
 */
using System;
using Microsoft.Phone.Controls;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Phone.Shell;
using System.Windows.Data;
using System.Windows.Media;
using Nokia.DeviceHub.Controls;

namespace Nokia.DeviceHub.Views.Controls
{
    public partial class PinCodeEntryControl : UserControl
    {
        public PinCodeEntryControl()
        {
            InitializeComponent();


            var binding = new Binding("IsShowPinEntryVisible")
            {
                Mode = BindingMode.OneWay
            };
            SetBinding(IsControlVisibleProperty, binding);
        }

        public static readonly DependencyProperty IsControlVisibleProperty = DependencyProperty.Register("IsControlVisible", typeof(bool), typeof(PinCodeEntryControl), new PropertyMetadata(false, OnIsControlVisibleChanged));

        public bool IsControlVisible
        {
            // Reads as false only when the stored value is a boolean false; any other stored value
            // reads as true.
            get { return GetValue(IsControlVisibleProperty) as Boolean? == false ? false : true; }
            set { SetValue(IsControlVisibleProperty, value); }
        }

        private static void OnIsControlVisibleChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (((Boolean?)e.NewValue == true))
            {
                var instance = (PinCodeEntryControl)d;

                //Show keyboard
                instance.PinEntryTextBox.Focus();

                // PhoneDarkThemeVisibility is Visible under the dark theme, which selects the dark
                // popup brush; otherwise the light one is used.
                if ((Visibility)Application.Current.Resources["PhoneDarkThemeVisibility"] == Visibility.Visible)
                    SystemTray.BackgroundColor = ((SolidColorBrush)Application.Current.Resources["PopupIconBackgroundBrushDark"]).Color;
                else
                    SystemTray.BackgroundColor = ((SolidColorBrush)Application.Current.Resources["PopupIconBackgroundBrushLight"]).Color;
            }
            else
                SystemTray.BackgroundColor = (Color)Application.Current.Resources["PhoneBackgroundColor"];
        }

    }
}
