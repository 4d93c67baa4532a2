using System;
using System.Globalization;
using Cirrious.CrossCore.Converters;

namespace GarvaTo.Converters
{
    public sealed class LowercaseConverter : IMvxValueConverter
    {
        /// <summary>
        /// Converts a string value to lowercase
        /// </summary>
        /// <param name="value">The string to be converted into lower case</param>
        /// <param name="targetType">Ignored</param>
        /// <param name="parameter">Ignored</param>
        /// <param name="culture">Ignored</param>
        /// <returns>The converted string if the value is a string, otherwise null</returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // For these cultures the value is returned untouched, even when it is not a string.
            if (CultureInfo.CurrentUICulture.TwoLetterISOLanguageName == "de" ||
                CultureInfo.CurrentUICulture.TwoLetterISOLanguageName == "tr")
            {
                //Due to cultural issues with German & Turkish language keyboards don't force a conversion to lowercase on these languages.
                return value;
            }

            // Otherwise a non-string value gives null, and ToLower follows the current culture.
            var valueStr = value as string;

            if (!string.IsNullOrEmpty(valueStr))
            {
                valueStr = valueStr.ToLower();
            }
            return valueStr;
        }

        /// <summary>
        /// Backward conversion not supported (no need for this application)
        /// </summary>
        /// <param name="value">Ignored</param>
        /// <param name="targetType">Ignored</param>
        /// <param name="parameter">Ignored</param>
        /// <param name="culture">Ignored</param>
        /// <returns>Always null</returns>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Back conversion gives null whatever the input.
            return null;
        }
    }
}
