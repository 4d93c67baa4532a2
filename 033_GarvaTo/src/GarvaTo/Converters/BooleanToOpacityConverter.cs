using System;
using System.Globalization;
using Cirrious.CrossCore.Converters;

namespace GarvaTo.Converters
{
    /// <summary>
    /// Converts a boolean to a owner opacity, and accepts an optional parameter for the opacity value.
    /// </summary>
    public class BooleanToOpacityConverter : IMvxValueConverter
    {
        public static readonly Double DefaultOpacity = 0.5;

        /// <summary>
        /// Converts a boolean value to an opacity.
        /// </summary>
        /// <param name="value">A boolean value, if false 0.5 will be returned.</param>
        /// <param name="targetType">Not used.</param>
        /// <param name="parameter">This is an optional parameter and is the actual opacity value. If not provided the default will be assumed.</param>
        /// <param name="culture">Not used.</param>
        /// <returns>If the boolean is true the value 1 will always be returned. Otherwise if a parameter is provided that will be used, otherwise the assumed default opacity will be used. If the parameter is out of range the default will be used.</returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            Double opacity;
            // The parameter must be a string or null. Null fails the parse and falls back to the
            // default, while any other type throws on the cast. Parsing uses the current culture,
            // so the decimal separator depends on it.
            if (!Double.TryParse((string)parameter, out opacity))
            {
                opacity = DefaultOpacity;
            }

            // The range 0 to 1 is inclusive. For example, "2" falls back to 0.5 while "0" is used
            // as is.
            if (opacity > 1 || opacity < 0)
            {
                opacity = DefaultOpacity;
            }

            // A non-bool value is shown fully opaque. The parameter has already been parsed by
            // this point, so a bad parameter type throws even then.
            if (value == null || !(value is bool))
            {
                return (Double) 1;
            }

            // Both branches become a double, so true gives 1.0. For example, false with parameter
            // "0.3" gives 0.3.
            return (bool) value ? 1 : opacity;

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
