/*
 * Keeps an element fully opaque (1f) when EnumToBooleanConverter returns true for the value and
 * parameter, and dims it to 0.5f otherwise, the reverse of EnumToHalfOpacityConverter.
 */
namespace Nokia.Music.Converters
{
    using System;
    using Cirrious.CrossCore.Converters;

    /// <summary>
    /// Converter to map an enum to an opacity value (exclusive, inverse)
    /// </summary>
    public sealed class InvertedEnumToHalfOpacityConverter : IMvxValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The result is unboxed to bool, and the opacities are returned as boxed floats, not
            // doubles.
            bool isEqual = (bool)new EnumToBooleanConverter().Convert(value, targetType, parameter, culture);
            return isEqual ? 1f : 0.5f;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
