// Stand-in support: the Windows Runtime's built-in theme resources (dark theme) that apps look up by key:
// *ThemeBrush / *ThemeColor (background keys black, others white), *ThemeFontSize, and the standard text
// styles (*TextStyle, *TextBlockStyle) as plain TextBlock styles.
using System;
using System.Collections.Generic;
using Windows.UI;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Media;

namespace StandIn.WinRT
{
    public static class ThemeResources
    {
        private static readonly Dictionary<string, object> Made = new Dictionary<string, object>(StringComparer.Ordinal);

        public static bool TryGet(string key, out object value)
        {
            value = null;
            if (key == null) return false;
            lock (Made)
            {
                if (Made.TryGetValue(key, out value)) return true;
                if (TryMake(key, out value))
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
            var color = key.Contains("Background") ? Color.FromArgb(0xFF, 0x1D, 0x1D, 0x1D) : Color.FromArgb(0xFF, 0xFF, 0xFF, 0xFF);
            if (key.EndsWith("ThemeBrush", StringComparison.Ordinal))
            {
                value = new SolidColorBrush(color);
                return true;
            }
            if (key.EndsWith("ThemeColor", StringComparison.Ordinal))
            {
                value = color;
                return true;
            }
            if (key.EndsWith("ThemeFontSize", StringComparison.Ordinal))
            {
                value = 14.667;
                return true;
            }
            if (key.EndsWith("TextStyle", StringComparison.Ordinal) || key.EndsWith("TextBlockStyle", StringComparison.Ordinal))
            {
                value = new Style(typeof(TextBlock));
                return true;
            }
            return false;
        }
    }
}
