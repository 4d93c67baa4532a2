// Stand-in support: converts values between types the way bindings and XAML do (text, numbers, enums, URIs, host types).
using System;
using System.Globalization;

namespace StandIn.Xaml.Core
{
    public static class TypeConversion
    {
        public static object ConvertTo(object value, Type type, XamlPlatform platform)
        {
            if (type == null || type == typeof(object)) return value;
            if (value == null)
            {
                return type.IsValueType && Nullable.GetUnderlyingType(type) == null ? Activator.CreateInstance(type) : null;
            }
            if (type.IsInstanceOfType(value)) return value;
            var underlying = Nullable.GetUnderlyingType(type);
            if (underlying != null) return ConvertTo(value, underlying, platform);
            if (type == typeof(string)) return System.Convert.ToString(value, CultureInfo.CurrentCulture);
            if (type.IsEnum)
            {
                if (value is string s) return Enum.Parse(type, s, true);
                return Enum.ToObject(type, value);
            }
            if (value is string text)
            {
                if (platform.TryConvertText(text, type, out var converted)) return converted;
                if (type == typeof(Uri)) return new Uri(text, UriKind.RelativeOrAbsolute);
                if (type == typeof(TimeSpan)) return TimeSpan.Parse(text, CultureInfo.InvariantCulture);
                if (type == typeof(double) && string.Equals(text, "Auto", StringComparison.OrdinalIgnoreCase)) return double.NaN;
            }
            if (value is Uri uri && platform.TryConvertText(uri.OriginalString, type, out var fromUri)) return fromUri;
            if (value is IConvertible && typeof(IConvertible).IsAssignableFrom(type))
            {
                return System.Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
            }
            throw new InvalidCastException("Cannot convert " + value.GetType().Name + " to " + type.Name);
        }
    }
}
