/*
 * Enum helpers for case-insensitive parsing from any object's text, a non-throwing variant that
 * falls back to default(T), and a bit-mask flag test.
 */
using System;

namespace System
{
    public static class EnumExtensions
    {
        public static T Parse<T>(object value)
        {
            // Numeric text such as "5" also parses, even with no named member of that value; a
            // null value throws here.
            return (T)Enum.Parse(typeof(T), value.ToString(), true);
        }

        public static bool TryParse<T>(object value, out T output)
        {
            try
            {
                output = Parse<T>(value);
                return true;
            }
            catch
            {
                output = default(T);
                return false;
            }
        }

        public static bool HasFlag(this Enum variable, Enum value)
        {
            // check if from the same type.
            if (variable.GetType() != value.GetType())
            {
                throw new ArgumentException(
                    "The checked flag is not from the same type as the checked variable.");
            }

            var valueLong = Convert.ToUInt64(value);
            var variableLong = Convert.ToUInt64(variable);
            // E.g. variable 3 and flag 2 give 3 & 2 = 2, so true; a flag of 0 always matches.
            return (variableLong & valueLong) == valueLong;
        }

        public static T ParseEnumOrDefault<T>(string value)
        {
            T output;
            TryParse(value, out output);
            return output;
        }
    }
}
