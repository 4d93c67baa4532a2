// Part of the LINQ to SQL stand-in (no counterpart on the phone): CLR values to and from SQLite storage values.
using System;
using System.Data.Linq;
using System.Globalization;
using System.Linq;

namespace StandIn.DataLinq
{
    internal static class ValueConverter
    {
        public static Type Underlying(Type type)
        {
            return Nullable.GetUnderlyingType(type) ?? type;
        }

        public static string SqlType(Type clrType)
        {
            var t = Underlying(clrType);
            if (t.IsEnum || t == typeof(bool) || t == typeof(int) || t == typeof(long) || t == typeof(short) || t == typeof(byte)
                || t == typeof(uint) || t == typeof(ulong) || t == typeof(ushort) || t == typeof(sbyte) || t == typeof(TimeSpan))
            {
                return "INTEGER";
            }

            if (t == typeof(double) || t == typeof(float))
            {
                return "REAL";
            }

            if (t == typeof(byte[]) || t == typeof(Binary))
            {
                return "BLOB";
            }

            return "TEXT";
        }

        /// <summary>Converts a member value to what is stored: long, double, string, byte[] or null.</summary>
        public static object ToDb(object value)
        {
            if (value == null)
            {
                return null;
            }

            var t = value.GetType();
            if (t.IsEnum)
            {
                return Convert.ToInt64(value, CultureInfo.InvariantCulture);
            }

            if (value is bool)
            {
                return (bool)value ? 1L : 0L;
            }

            if (value is int || value is long || value is short || value is byte || value is uint || value is ushort || value is sbyte)
            {
                return Convert.ToInt64(value, CultureInfo.InvariantCulture);
            }

            if (value is ulong)
            {
                return unchecked((long)(ulong)value);
            }

            if (value is double || value is float)
            {
                return Convert.ToDouble(value, CultureInfo.InvariantCulture);
            }

            if (value is decimal)
            {
                return ((decimal)value).ToString(CultureInfo.InvariantCulture);
            }

            if (value is DateTime)
            {
                return ((DateTime)value).ToString("o", CultureInfo.InvariantCulture);
            }

            if (value is DateTimeOffset)
            {
                return ((DateTimeOffset)value).ToString("o", CultureInfo.InvariantCulture);
            }

            if (value is TimeSpan)
            {
                return ((TimeSpan)value).Ticks;
            }

            if (value is Guid)
            {
                return ((Guid)value).ToString();
            }

            if (value is Binary)
            {
                return ((Binary)value).ToArray();
            }

            if (value is byte[])
            {
                return ((byte[])value).Clone();
            }

            if (value is Uri)
            {
                return ((Uri)value).OriginalString;
            }

            return Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        /// <summary>Converts a stored value back to the member's type.</summary>
        public static object FromDb(object stored, Type clrType)
        {
            if (stored == null)
            {
                return clrType.IsValueType && Nullable.GetUnderlyingType(clrType) == null ? Activator.CreateInstance(clrType) : null;
            }

            var t = Underlying(clrType);
            if (t.IsEnum)
            {
                return Enum.ToObject(t, Convert.ToInt64(stored, CultureInfo.InvariantCulture));
            }

            if (t == typeof(bool))
            {
                return Convert.ToInt64(stored, CultureInfo.InvariantCulture) != 0;
            }

            if (t == typeof(string))
            {
                return Convert.ToString(stored, CultureInfo.InvariantCulture);
            }

            if (t == typeof(DateTime))
            {
                return DateTime.Parse((string)stored, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
            }

            if (t == typeof(DateTimeOffset))
            {
                return DateTimeOffset.Parse((string)stored, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
            }

            if (t == typeof(TimeSpan))
            {
                return new TimeSpan(Convert.ToInt64(stored, CultureInfo.InvariantCulture));
            }

            if (t == typeof(Guid))
            {
                return Guid.Parse((string)stored);
            }

            if (t == typeof(Binary))
            {
                return new Binary((byte[])stored);
            }

            if (t == typeof(byte[]))
            {
                return stored;
            }

            if (t == typeof(decimal))
            {
                return decimal.Parse(Convert.ToString(stored, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
            }

            if (t == typeof(Uri))
            {
                return new Uri((string)stored, UriKind.RelativeOrAbsolute);
            }

            return Convert.ChangeType(stored, t, CultureInfo.InvariantCulture);
        }

        public static bool StoredEquals(object a, object b)
        {
            if (a == null || b == null)
            {
                return a == null && b == null;
            }

            var ba = a as byte[];
            var bb = b as byte[];
            if (ba != null || bb != null)
            {
                return ba != null && bb != null && ba.SequenceEqual(bb);
            }

            if (a is long && b is double || a is double && b is long)
            {
                return Convert.ToDouble(a, CultureInfo.InvariantCulture) == Convert.ToDouble(b, CultureInfo.InvariantCulture);
            }

            return a.Equals(b);
        }
    }
}
