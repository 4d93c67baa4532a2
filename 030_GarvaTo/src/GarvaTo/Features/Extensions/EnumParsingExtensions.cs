using System;

namespace GarvaTo.Features.Extensions
{
    public static class EnumParsingExtensions
    {
        /// <summary>
        /// Parses the text (a name, in any case, or a number) into the enum, or gives the default
        /// when it is null or not a value of the enum.
        /// </summary>
        public static T ParseEnumOrDefault<T>(this string value, T defaultValue = default(T)) where T : struct
        {
            T parsed;
            if (value != null && Enum.TryParse(value, true, out parsed) && Enum.IsDefined(typeof(T), parsed))
            {
                return parsed;
            }

            return defaultValue;
        }
    }
}
