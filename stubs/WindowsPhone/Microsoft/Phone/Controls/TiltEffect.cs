// Stand-in for the phone toolkit's Microsoft.Phone.Controls.TiltEffect (settings kept; nothing tilts).
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Microsoft.Phone.Controls
{
    public class TiltEffect : DependencyObject
    {
        public static readonly DependencyProperty IsTiltEnabledProperty =
            DependencyProperty.RegisterAttached("IsTiltEnabled", typeof(bool), typeof(TiltEffect), null);

        public static readonly DependencyProperty SuppressTiltProperty =
            DependencyProperty.RegisterAttached("SuppressTilt", typeof(bool), typeof(TiltEffect), null);

        public static List<Type> TiltableItems { get; } = new List<Type> { typeof(ButtonBase), typeof(ListBoxItem) };

        public static bool UseLogarithmicEase { get; set; }

        public static bool GetIsTiltEnabled(DependencyObject source) => (bool)source.GetValue(IsTiltEnabledProperty);

        public static void SetIsTiltEnabled(DependencyObject source, bool value) => source.SetValue(IsTiltEnabledProperty, value);

        public static bool GetSuppressTilt(DependencyObject source) => (bool)source.GetValue(SuppressTiltProperty);

        public static void SetSuppressTilt(DependencyObject source, bool value) => source.SetValue(SuppressTiltProperty, value);
    }
}
