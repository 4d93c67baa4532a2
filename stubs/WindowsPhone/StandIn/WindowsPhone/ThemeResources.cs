// Stand-in support: the phone's built-in theme resources (dark theme): Phone*Color/Brush, font families and sizes, margins,
// theme visibilities and text styles, which the phone merges into every application's resources.
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace StandIn.WindowsPhone
{
    public static class ThemeResources
    {
        private static readonly Dictionary<string, Color> ThemeColors = new Dictionary<string, Color>(StringComparer.Ordinal)
        {
            ["PhoneForeground"] = Color.FromArgb(0xFF, 0xFF, 0xFF, 0xFF),
            ["PhoneBackground"] = Color.FromArgb(0xFF, 0x00, 0x00, 0x00),
            ["PhoneContrastForeground"] = Color.FromArgb(0xFF, 0x00, 0x00, 0x00),
            ["PhoneContrastBackground"] = Color.FromArgb(0xFF, 0xFF, 0xFF, 0xFF),
            ["PhoneDisabled"] = Color.FromArgb(0x66, 0xFF, 0xFF, 0xFF),
            ["PhoneTextCaret"] = Color.FromArgb(0xFF, 0x00, 0x00, 0x00),
            ["PhoneTextBox"] = Color.FromArgb(0xBF, 0xFF, 0xFF, 0xFF),
            ["PhoneTextBoxForeground"] = Color.FromArgb(0xFF, 0x00, 0x00, 0x00),
            ["PhoneTextBoxEditBackground"] = Color.FromArgb(0xFF, 0xFF, 0xFF, 0xFF),
            ["PhoneTextBoxEditBorder"] = Color.FromArgb(0xFF, 0xFF, 0xFF, 0xFF),
            ["PhoneTextBoxReadOnly"] = Color.FromArgb(0x77, 0x00, 0x00, 0x00),
            ["PhoneSubtle"] = Color.FromArgb(0x99, 0xFF, 0xFF, 0xFF),
            ["PhoneTextBoxSelectionForeground"] = Color.FromArgb(0xFF, 0xFF, 0xFF, 0xFF),
            ["PhoneButtonBasePressedForeground"] = Color.FromArgb(0xFF, 0x00, 0x00, 0x00),
            ["PhoneTextHighContrast"] = Color.FromArgb(0xDE, 0xFF, 0xFF, 0xFF),
            ["PhoneTextMidContrast"] = Color.FromArgb(0x73, 0xFF, 0xFF, 0xFF),
            ["PhoneTextLowContrast"] = Color.FromArgb(0x40, 0xFF, 0xFF, 0xFF),
            ["PhoneSemitransparent"] = Color.FromArgb(0xAA, 0x00, 0x00, 0x00),
            ["PhoneChrome"] = Color.FromArgb(0xFF, 0x1F, 0x1F, 0x1F),
            ["PhoneInactive"] = Color.FromArgb(0x33, 0xFF, 0xFF, 0xFF),
            ["PhoneInverseInactive"] = Color.FromArgb(0xFF, 0xCC, 0xCC, 0xCC),
            ["PhoneInverseBackground"] = Color.FromArgb(0xFF, 0xFF, 0xFF, 0xFF),
            ["PhoneBorder"] = Color.FromArgb(0xBF, 0xFF, 0xFF, 0xFF),
            ["PhoneAccent"] = Color.FromArgb(0xFF, 0x1B, 0xA1, 0xE2),
            ["PhoneRadioCheckBox"] = Color.FromArgb(0xBF, 0xFF, 0xFF, 0xFF),
            ["PhoneRadioCheckBoxCheck"] = Color.FromArgb(0xFF, 0x00, 0x00, 0x00),
            ["PhoneRadioCheckBoxPressed"] = Color.FromArgb(0xFF, 0xFF, 0xFF, 0xFF),
            ["PhoneTransparent"] = Color.FromArgb(0x00, 0xFF, 0xFF, 0xFF),
        };

        private static readonly Dictionary<string, object> Fixed = new Dictionary<string, object>(StringComparer.Ordinal)
        {
            ["PhoneFontFamilyNormal"] = new FontFamily("Segoe WP"),
            ["PhoneFontFamilyLight"] = new FontFamily("Segoe WP Light"),
            ["PhoneFontFamilySemiLight"] = new FontFamily("Segoe WP SemiLight"),
            ["PhoneFontFamilySemiBold"] = new FontFamily("Segoe WP Semibold"),
            ["PhoneFontFamilyBold"] = new FontFamily("Segoe WP Bold"),
            ["PhoneFontFamilyBlack"] = new FontFamily("Segoe WP Black"),
            ["PhoneFontSizeSmall"] = 18.667,
            ["PhoneFontSizeNormal"] = 20.0,
            ["PhoneFontSizeMedium"] = 22.667,
            ["PhoneFontSizeMediumLarge"] = 25.333,
            ["PhoneFontSizeLarge"] = 32.0,
            ["PhoneFontSizeExtraLarge"] = 42.667,
            ["PhoneFontSizeExtraExtraLarge"] = 72.0,
            ["PhoneFontSizeHuge"] = 186.667,
            ["PhoneHorizontalMargin"] = new Thickness(12, 0, 12, 0),
            ["PhoneVerticalMargin"] = new Thickness(0, 12, 0, 12),
            ["PhoneMargin"] = new Thickness(12),
            ["PhoneTouchTargetOverhang"] = new Thickness(12),
            ["PhoneTouchTargetLargeOverhang"] = new Thickness(12, 20, 12, 20),
            ["PhoneBorderThickness"] = new Thickness(3),
            ["PhoneStrokeThickness"] = 3.0,
            ["PhoneDarkThemeVisibility"] = Visibility.Visible,
            ["PhoneLightThemeVisibility"] = Visibility.Collapsed,
            ["PhoneDarkThemeOpacity"] = 1.0,
            ["PhoneLightThemeOpacity"] = 0.0,
        };

        private static readonly Dictionary<string, object> Made = new Dictionary<string, object>(StringComparer.Ordinal);

        public static bool TryGet(string key, out object value)
        {
            value = null;
            if (key == null || !key.StartsWith("Phone", StringComparison.Ordinal)) return false;
            lock (Made)
            {
                if (Made.TryGetValue(key, out value)) return true;
                if (Fixed.TryGetValue(key, out value) || TryMake(key, out value))
                {
                    Made[key] = value;
                    return true;
                }
            }
            return false;
        }

        private static bool TryMake(string key, out object value)
        {
            value = null;
            if (key.EndsWith("Color", StringComparison.Ordinal) && ThemeColors.TryGetValue(key.Substring(0, key.Length - 5), out var color))
            {
                value = color;
                return true;
            }
            if (key.EndsWith("Brush", StringComparison.Ordinal) && ThemeColors.TryGetValue(key.Substring(0, key.Length - 5), out color))
            {
                value = new SolidColorBrush(color);
                return true;
            }
            if (key.EndsWith("Style", StringComparison.Ordinal) && key.StartsWith("PhoneText", StringComparison.Ordinal))
            {
                value = new Style(typeof(TextBlock));
                return true;
            }
            return false;
        }
    }
}
