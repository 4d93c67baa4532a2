/*
 * Yields true only for a non-empty string; null, an empty string or any value that is not a string
 * gives false, and back conversion gives null.
 */
using System;
using Cirrious.CrossCore.Converters;

namespace GarvaTo.Converters
{
    public class InvertedNullOrEmptyToBooleanConverter : IMvxValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return !string.IsNullOrEmpty(value as string);
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }
}
