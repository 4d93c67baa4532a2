using System;
using System.Globalization;
using Cirrious.CrossCore.Converters;

namespace GarvaTo.Converters
{
    public sealed class InvertedBooleanToHalfOpacityConverter : IMvxValueConverter
    {
        /// <summary>
        /// Converts a boolean value to an opacity, but opposite.
        /// </summary>
        /// <param name="value">A boolean value, if false 0.5f will be returned</param>
        /// <returns>Returns 1 if boolean is true, else 0.5f</returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // True gives 1f and false gives 0.5f. A null or non-bool value throws on the cast.
            return (bool)value ? 1f : (float)0.5;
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
