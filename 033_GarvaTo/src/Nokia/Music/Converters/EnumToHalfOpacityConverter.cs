/*
 * Dims an element to 0.5f when EnumToBooleanConverter returns true for the value and parameter,
 * and otherwise keeps it fully opaque at 1f. InvertedEnumToHalfOpacityConverter maps the same test
 * the opposite way.
 */
namespace Nokia.Music.Converters
{
    using System;
    using Cirrious.CrossCore.Converters;

    /// <summary>
    /// Converter to map a enum to an opacity level of radioInfo
    /// </summary>
    public sealed class EnumToHalfOpacityConverter : IMvxValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The result is unboxed to bool, so it must come back as a boolean.
            bool isEqual = (bool)new EnumToBooleanConverter().Convert(value, targetType, parameter, culture);

            return isEqual ? 0.5f : 1f;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
