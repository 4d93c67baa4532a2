using System;
using System.Globalization;
using Cirrious.CrossCore.Converters;

namespace GarvaTo.Converters
{

    /// <summary>
    /// Inverts the given boolean value
    /// </summary>
    /// <param>
    /// A boolean value, if not a boolean true is returned
    /// </param>
    /// <returns>
    /// The opposite of the boolean given, so FALSE becomes TRUE
    /// </returns>
    public sealed class BooleanInverterConverter : IMvxValueConverter
    {
        /// <summary>
        /// Inverts a boolean value
        /// </summary>
        /// <param name="value">A boolean value (if not a boolean, true is returned)</param>
        /// <param name="targetType">Not used</param>
        /// <param name="parameter">Not used</param>
        /// <param name="culture">Not used</param>
        /// <returns>If value is true, false, else true</returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A boxed bool becomes a bool?, and anything else, including null, becomes null.
            var boolean = value as bool?;

            if (boolean != null)
            {
                return !boolean.Value;
            }

            // Null and non-bool values give true, the same result as inverting false.
            return true;
        }

        /// <summary>
        /// Back conversion not supported
        /// </summary>
        /// <returns>Always null</returns>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Back conversion gives null whatever the input.
            return null;
        }
    }
}
