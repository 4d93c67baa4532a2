using System;
using System.Globalization;
using Cirrious.CrossCore.Converters;

namespace GarvaTo.Converters
{
    /// <summary>
    /// Used in ListBox binding in MainPageBottomBar. SB can't bind to null or visibility values.
    /// Visibility assigned in model/ view model and this converter converts to boolean for binding.
    /// </summary>
    public class NullToBooleanConverter : IMvxValueConverter
    {
        /// <summary>
        /// Converts a value to a boolean, can accept an optional parameter to invert the final state.
        /// </summary>
        /// <param name="value">Any value, if it is not null, True is returned.</param>
        /// <param name="targetType">Ignored.</param>
        /// <param name="parameter">An optional parameter that can be provided to invert the filtered value.</param>
        /// <param name="culture">Ignored.</param>
        /// <returns>Returns a boolean value </returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Any non-null parameter inverts the result, whatever its content, even "false". For
            // example, a null value gives false without a parameter and true with one.
            return parameter != null ? (value == null) == true : (value != null) ? true : false;
        }

        /// <summary>
        /// Back conversion not supported.
        /// </summary>
        /// <param name="value">Ignored.</param>
        /// <param name="targetType">Ignored.</param>
        /// <param name="parameter">Ignored.</param>
        /// <param name="culture">Ignored.</param>
        /// <returns>Returns null.</returns>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}
