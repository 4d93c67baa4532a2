using System;
using System.Globalization;
using Cirrious.CrossCore.Converters;

namespace GarvaTo.Converters
{
    /// <summary>
    /// Converts from an int to true if the number is atleast one.
    /// </summary>
    public sealed class IntToBooleanConverter : IMvxValueConverter
    {
        /// <summary>
        /// Converts from an int to true if the number is atleast one.
        /// </summary>
        /// <param name="value">The number to convert.</param>
        /// <param name="targetType">Ignored.</param>
        /// <param name="parameter">Ignored.</param>
        /// <param name="culture">Ignored.</param>
        /// <returns>Returns true if the number is atleast one, false otherwise.</returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Only a boxed int counts. A long, a string or null all give false.
            if (value is int)
            {
                // Zero and negative numbers give false.
                return (int) value >= 1;
            }
            return false;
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
