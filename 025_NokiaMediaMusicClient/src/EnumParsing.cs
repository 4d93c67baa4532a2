using System;

namespace Nokia.Media.MusicClient
{
    public static class EnumParsing
    {
        /// <summary>
        /// Reads an enum value from its name (any letter case) or number; false, with the default value, when the
        /// text names none.
        /// </summary>
        public static bool TryParse<TEnum>(this string text, out TEnum value) where TEnum : struct
        {
            return Enum.TryParse(text, true, out value) && Enum.IsDefined(typeof(TEnum), value);
        }
    }
}
