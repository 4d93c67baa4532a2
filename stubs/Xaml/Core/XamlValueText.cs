// Stand-in support: the text forms both hosts' value types share in XAML: number lists ("4,2" "1 2 3 4"), colors ("#RGB", "#ARGB",
// "#RRGGBB", "#AARRGGBB", a named color, a theme color), named static values (FontWeights.Bold), and a type's own FromXamlText.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace StandIn.Xaml.Core
{
    public static class XamlValueText
    {
        public static double[] Numbers(string text) =>
            text.Split(new[] { ',', ' ' }, StringSplitOptions.RemoveEmptyEntries).Select(s => double.Parse(s, CultureInfo.InvariantCulture)).ToArray();

        /// <summary>A color from "#..." hex text, a named color of the palette (Colors), or a theme resource that is a color.</summary>
        public static bool TryParseColor<TColor>(string text, Type palette, Func<byte, byte, byte, byte, TColor> fromArgb, Func<string, object> theme, out TColor color)
        {
            color = default(TColor);
            if (text.StartsWith("#"))
            {
                string hex = text.Substring(1);
                if (hex.Length == 3 || hex.Length == 4) hex = string.Concat(hex.Select(c => new string(c, 2)));
                if (hex.Length == 6) hex = "FF" + hex;
                if (hex.Length != 8 || !uint.TryParse(hex, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out uint argb)) return false;
                color = fromArgb((byte)(argb >> 24), (byte)(argb >> 16), (byte)(argb >> 8), (byte)argb);
                return true;
            }
            var named = palette.GetProperty(text, BindingFlags.Public | BindingFlags.Static | BindingFlags.IgnoreCase);
            if (named != null)
            {
                color = (TColor)named.GetValue(null);
                return true;
            }
            if (theme(text) is TColor themed)
            {
                color = themed;
                return true;
            }
            return false;
        }

        /// <summary>A public static property of the holder by name, any letter case (FontWeights.Bold); the fallback when absent.</summary>
        public static object Named(Type holder, string name, object fallback)
        {
            var property = holder.GetProperty(name, BindingFlags.Public | BindingFlags.Static | BindingFlags.IgnoreCase);
            return property != null ? property.GetValue(null) : fallback;
        }

        /// <summary>A type's own static FromXamlText(string) (the stand-ins' value types that XAML writes as text).</summary>
        public static bool TryFromXamlText(string text, Type type, out object value)
        {
            value = null;
            var textHook = type.GetMethod("FromXamlText", BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Static, null, new[] { typeof(string) }, null);
            if (textHook == null || !type.IsAssignableFrom(textHook.ReturnType)) return false;
            value = textHook.Invoke(null, new object[] { text });
            return true;
        }
    }
}
