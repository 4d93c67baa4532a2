/*
 * Shared checks for TypeConverter classes that handle a type T. Strings and types related to T are
 * reported as convertible. Values already of a compatible type are returned unchanged, and
 * anything else throws NotSupportedException.
 */
using System;
using System.ComponentModel;

namespace System.Windows.Controls
{
    internal static class TypeConverters
    {
        internal static bool CanConvertFrom<T>(Type sourceType)
        {
            if (null == sourceType)
            {
                throw new ArgumentNullException("sourceType");
            }
            // Accepts string or any type assignable to T, such as a subclass of T.
            return typeof(string) == sourceType || typeof(T).IsAssignableFrom(sourceType);
        }

        internal static object ConvertFrom<T>(TypeConverter converter, object value)
        {
            if (value is T)
            {
                return value;
            }
            // Other types could be supported by converter.
            throw new NotSupportedException();
        }

        internal static bool CanConvertTo<T>(Type destinationType)
        {
            if (null == destinationType)
            {
                throw new ArgumentNullException("destinationType");
            }
            // The reverse direction: string, or any type that T can be assigned to, such as
            // object.
            return typeof(string) == destinationType || destinationType.IsAssignableFrom(typeof(T));
        }

        internal static object ConvertTo(TypeConverter converter, object value, Type destinationType)
        {
            if (null == destinationType)
            {
                throw new ArgumentNullException("destinationType");
            }

            // Null converts to null for reference types; for a value type such as int, it falls
            // through to NotSupportedException.
            if ((null == value) && !destinationType.IsValueType)
            {
                return null;
            }
            else if ((null != value) && destinationType.IsAssignableFrom(value.GetType()))
            {
                return value;
            }
            // Other types could be supported by converter.
            throw new NotSupportedException();
        }
    }
}
