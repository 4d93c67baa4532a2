using System;
using System.Globalization;
using Cirrious.CrossCore.Converters;

namespace GarvaTo.Converters
{
    /// <summary>
    /// Converts an enum to the specified opacity, but opposite.
    /// </summary>
    public sealed class InvertedEnumToHalfOpacityConverter : IMvxValueConverter
    {
        /// <summary>
        /// Converts an enum value to an opacity.
        /// </summary>
        /// <param name="value">The enum value.</param>
        /// <param name="targetType">Ignored.</param>
        /// <param name="parameter">The enum values to match, separated by |.</param>
        /// <param name="culture">Ignored.</param>
        /// <returns>Returns 1 if the value matches the parameter, else 0.5f (half opacity).</returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var enumBoolean = new EnumToBooleanConverter();
            // A match keeps full opacity and anything else is halved. For example, with parameter
            // "Playing|Paused", Stopped gives 0.5f. A null value or parameter also gives 0.5f.
            return (bool)enumBoolean.Convert(value, targetType, parameter, culture) ? 1f : 0.5f;
        }

        /// <summary>
        /// Back conversion not supported.
        /// </summary>
        /// <param name="value">Ignored.</param>
        /// <param name="targetType">Ignored.</param>
        /// <param name="parameter">Ignored.</param>
        /// <param name="culture">Ignored.</param>
        /// <returns>Nothing, will throw an exception if called.</returns>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
