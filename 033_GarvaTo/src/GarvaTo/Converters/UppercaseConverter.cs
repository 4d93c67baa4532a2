using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using Cirrious.CrossCore.Converters;

namespace GarvaTo.Converters
{
    /// <summary>
    /// Uppercases text with per-language exceptions. Non-string values give null.
    /// </summary>
    public sealed class UppercaseConverter : IMvxValueConverter
    {

        /// <summary>
        /// Never to uppercase strings for certain languages.
        /// </summary>
        private static readonly List<string> NeverUpperCaseCultures = new List<string>
            {
                "tr", "az"
            };

        /// <summary>
        /// Converts to Uppercase
        /// </summary>
        /// <param name="value">Text to convert to Uppercase</param>
        /// <param name="targetType">Ignored</param>
        /// <param name="parameter">Additional parameter</param>
        /// <param name="culture">Ignored</param>
        /// <returns>An Uppercase string</returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var valueStr = value as string;
            if (!string.IsNullOrEmpty(valueStr))
            {
                // Greek accents are stripped before uppercasing, so the result carries no accented
                // capitals.
                if (CultureInfo.CurrentUICulture.TwoLetterISOLanguageName == "el")
                {
                    valueStr = RemoveGreekDiacritics(valueStr);
                }

                // Text in the listed cultures is returned with its original casing. ToUpper
                // follows the current culture.
                if (!NeverUpperCaseCultures.Contains(CultureInfo.CurrentUICulture.TwoLetterISOLanguageName))
                {
                    return valueStr.ToUpper();
                }

                return valueStr;
            }

            return valueStr;
        }

        /// <summary>
        /// This removes the Greek letters such as: ά, έ
        /// from a string when it is converted to Uppercase.
        /// </summary>
        /// <param name="originalString">The string to remove the diacritics from</param>
        /// <returns>The modified string</returns>
        private static string RemoveGreekDiacritics(string originalString)
        {
            var sb = new StringBuilder();
            // The two arrays are parallel: index i of the first maps to index i of the second, so
            // any edit must keep them the same length and order. Only lowercase accented letters
            // are listed.
            var diacriticChars = new[] { 'ά', 'έ', 'ή', 'ί', 'ϊ', 'ΐ', 'ό', 'ύ', 'ϋ', 'ΰ', 'ώ', 'ς' };
            var unaccentedChars = new[] { 'α', 'ε', 'η', 'ι', 'ι', 'ι', 'ο', 'υ', 'υ', 'υ', 'ω', 'σ' };

            // Strings with none of the listed characters are returned without building a copy.
            if (originalString.IndexOfAny(diacriticChars) > -1)
            {
                // Loop round all the characters replacing each accent character with the non accented 
                // equivalent in the original string.
                sb.Length = 0;
                sb.Append(originalString);
                for (int i = 0; i < diacriticChars.Length; i++)
                {
                    // No replacement character appears in the source list, so the order of
                    // replacement does not change the result.
                    sb.Replace(diacriticChars[i], unaccentedChars[i]);
                }
                return sb.ToString();
            }
           
            return originalString;       
        }

        /// <summary>
        /// This is not going to be used
        /// </summary>
        /// <param name="value">Ignored</param>
        /// <param name="targetType">Ignored</param>
        /// <param name="parameter">Ignored</param>
        /// <param name="culture">Ignored</param>
        /// <returns>Nothing, will throw an exception if called</returns>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
