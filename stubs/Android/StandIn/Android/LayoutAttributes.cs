// Stand-in support: reading layout attribute values (sizes in dp/px, @string/ and @id/ references).
using System;
using System.Globalization;

namespace StandIn.Android
{
    public static class LayoutAttributes
    {
        public const string AndroidNamespace = "http://schemas.android.com/apk/res/android";

        public static int ParseSize(string value, int defaultValue)
        {
            if (string.IsNullOrEmpty(value)) return defaultValue;
            switch (value)
            {
                case "match_parent":
                case "fill_parent":
                    return -1;
                case "wrap_content":
                    return -2;
            }
            if (value.StartsWith("@dimen/", StringComparison.Ordinal))
            {
                var dimen = AndroidHost.Resources?.GetDimensionByName(value.Substring(7));
                return dimen.HasValue ? (int)dimen.Value : defaultValue;
            }
            return (int)ParseDimension(value);
        }

        public static float ParseDimension(string value)
        {
            if (string.IsNullOrEmpty(value)) return 0;
            string number = value.TrimEnd('a', 'b', 'c', 'd', 'e', 'f', 'g', 'h', 'i', 'j', 'k', 'l', 'm', 'n', 'o', 'p', 'q', 'r', 's', 't', 'u', 'v', 'w', 'x', 'y', 'z');
            float.TryParse(number, NumberStyles.Float, CultureInfo.InvariantCulture, out var amount);
            string unit = value.Substring(number.Length);
            switch (unit)
            {
                case "dp":
                case "dip":
                case "sp":
                    return amount * Screen.Density;
                case "pt":
                    return amount * Screen.DensityDpi / 72f;
                default:
                    return amount;
            }
        }

        /// <summary>The layout_gravity a view was inflated with, as GravityFlags bits (0 when none).</summary>
        public static int GravityOf(global::Android.Views.View view)
        {
            var text = view.LayoutGravity;
            if (string.IsNullOrEmpty(text)) return 0;
            int gravity = 0;
            foreach (var part in text.Split('|'))
            {
                switch (part.Trim())
                {
                    case "start": gravity |= (int)global::Android.Views.GravityFlags.Start; break;
                    case "end": gravity |= (int)global::Android.Views.GravityFlags.End; break;
                    case "left": gravity |= (int)global::Android.Views.GravityFlags.Left; break;
                    case "right": gravity |= (int)global::Android.Views.GravityFlags.Right; break;
                    case "top": gravity |= (int)global::Android.Views.GravityFlags.Top; break;
                    case "bottom": gravity |= (int)global::Android.Views.GravityFlags.Bottom; break;
                    case "center": gravity |= (int)global::Android.Views.GravityFlags.Center; break;
                }
            }
            return gravity;
        }

        /// <summary>A text attribute: literal text, or the value of an @string/ resource.</summary>
        public static string ResolveText(string value)
        {
            if (value == null) return null;
            if (value.StartsWith("@string/", StringComparison.Ordinal) || value.StartsWith("@android:string/", StringComparison.Ordinal))
            {
                return AndroidHost.Resources?.GetStringByName(value.Substring(value.IndexOf('/') + 1)) ?? value;
            }
            return value.Replace("\\n", "\n").Replace("\\'", "'");
        }
    }
}
