using System;
using System.Globalization;
using Cirrious.CrossCore.Converters;

namespace GarvaTo.Converters
{
    /// <summary>
    /// Converts a boolean to an owner opacity
    /// </summary>
    public sealed class BooleanToHalfOpacityConverter : IMvxValueConverter
    {
        /// <summary>
        /// Converts a boolean value to an opacity
        /// </summary>
        /// <param name="value">A boolean value, if true 0.5f will be returned</param>
        /// <returns>Returns 0.5f if the boolean is true, else 1</returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // True gives 0.5f and false gives 1f. A null or non-bool value throws on the cast.
            return (bool) value ? 0.5f : 1f;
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
