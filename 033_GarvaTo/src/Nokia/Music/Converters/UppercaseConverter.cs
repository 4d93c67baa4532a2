using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace Nokia.Music.Converters
{
    /// <summary>
    /// This value converter is used to display a given string in uppercase.
    /// </summary>
    public sealed class UppercaseConverter : Cirrious.CrossCore.Converters.IMvxValueConverter
    {
        // Ensure that Turkish and Azerbaijani strings do not get converted to uppercase, since those languages
        // should be case sensitive.
        // See: http://en.wikipedia.org/wiki/Dotted_and_dotless_I
        private static readonly List<string> NeverUpperCaseCultures = new List<string>() { "tr", "az" };

        /// <summary>
        /// Converts the specified value.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Anything that is not a string is handed on as null, and null or empty input comes
            // back unchanged.
            string valueString = value as string;

            if (string.IsNullOrEmpty(valueString))
            {
                return valueString;
            }

            // If the language is Greek, remove the graphemes
            if (CultureInfo.CurrentUICulture.TwoLetterISOLanguageName == "el")
            {
                // Accented Greek vowels and final sigma become their plain forms before
                // upper-casing, so the upper-case text carries no accents.
                valueString = RemoveGreekDiacritics(valueString);
            }

            // Turkish and Azerbaijani text skips upper-casing entirely, Greek included in the
            // rest.
            if (!NeverUpperCaseCultures.Contains(CultureInfo.CurrentUICulture.TwoLetterISOLanguageName))
            {
                // ToUpper follows the current culture.
                return valueString.ToUpper();
            }

            return valueString;
        }

        /// <summary>
        /// Converts the value back. (Not supported.)
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        private static string RemoveGreekDiacritics(string originalString)
        {
            StringBuilder sb = new StringBuilder();
            char[] originalChars = { 'ά', 'έ', 'ή', 'ί', 'ϊ', 'ΐ', 'ό', 'ύ', 'ϋ', 'ΰ', 'ώ', 'ς' };
            char[] newChars = { 'α', 'ε', 'η', 'ι', 'ι', 'ι', 'ο', 'υ', 'υ', 'υ', 'ω', 'σ' };
            // A string with none of the listed characters comes back as the same instance, with no
            // copy made.
            if (originalString.IndexOfAny(originalChars) > -1)
            {
                sb.Length = 0;
                sb.Append(originalString);
                // originalChars and newChars pair up by index, so both arrays must keep the same
                // length and order.
                for (int i = 0; i < originalChars.Length; i++)
                {
                    sb.Replace(originalChars[i], newChars[i]);
                }

                return sb.ToString();
            }

            return originalString;
        }
    }
}
