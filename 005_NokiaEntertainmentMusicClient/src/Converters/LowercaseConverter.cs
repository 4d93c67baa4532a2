/*
 * Lowercases bound text for display, except when the current UI language is German, where the
 * value passes through unchanged.
 */
using System;
using System.Globalization;
using Windows.UI.Xaml.Data;

namespace Nokia.Entertainment.Music.Client.Converters
{
    internal sealed class LowercaseConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, string language)
        {
            if (CultureInfo.CurrentUICulture.TwoLetterISOLanguageName == "de")
            {
                return value;
            }
            // Non-string values become null here; ToLower uses the current culture, and null or
            // empty strings come back as they are.
            var textValue = value as String;
            if (!string.IsNullOrEmpty(textValue))
                textValue = textValue.ToLower();

            return textValue;
        }

        public object ConvertBack(object value, Type targetType, object parameter, string language)
        {
            throw new NotSupportedException();
        }
    }
}
