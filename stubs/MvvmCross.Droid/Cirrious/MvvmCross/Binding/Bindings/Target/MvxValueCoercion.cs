// Stand-in support: converts a source value to a target property's type as MvvmCross's binding does (numbers,
// strings, enums, visibility, nullables).
using System;
using System.Globalization;
using Cirrious.CrossCore.UI;

namespace Cirrious.MvvmCross.Binding.Bindings.Target
{
    public static class MvxValueCoercion
    {
        /// <summary>How a native visibility value is made from MvxVisibility / bool (the Android stand-in sets it).</summary>
        public static Func<object, Type, object> PlatformCoercion { get; set; }

        public static object Coerce(object value, Type targetType)
        {
            if (targetType == null || targetType == typeof(object)) return value;
            if (PlatformCoercion != null)
            {
                var platform = PlatformCoercion(value, targetType);
                if (platform != null) return platform;
            }
            if (value == null)
            {
                if (targetType == typeof(string)) return null;
                return targetType.IsValueType && Nullable.GetUnderlyingType(targetType) == null ? Activator.CreateInstance(targetType) : null;
            }
            if (targetType.IsInstanceOfType(value)) return value;
            var underlying = Nullable.GetUnderlyingType(targetType) ?? targetType;
            if (underlying == typeof(string)) return Convert.ToString(value, CultureInfo.CurrentCulture);
            if (underlying == typeof(bool) && value is MvxVisibility visibility) return visibility == MvxVisibility.Visible;
            if (underlying.IsEnum)
            {
                if (value is string text) return Enum.Parse(underlying, text, true);
                return Enum.ToObject(underlying, Convert.ToInt64(value, CultureInfo.InvariantCulture));
            }
            if (value is IConvertible && typeof(IConvertible).IsAssignableFrom(underlying))
            {
                try
                {
                    return Convert.ChangeType(value, underlying, CultureInfo.InvariantCulture);
                }
                catch (FormatException)
                {
                    return Activator.CreateInstance(underlying);
                }
            }
            return value;
        }
    }
}
