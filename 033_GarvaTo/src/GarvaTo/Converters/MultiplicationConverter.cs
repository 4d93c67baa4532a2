using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using Cirrious.CrossCore.Converters;

namespace GarvaTo.Converters
{
    /// <summary>
    /// Converts double values by a specified parameter value
    /// </summary>
    public sealed class MultiplicationConverter : IMvxValueConverter
    {
        /// <summary>
        /// A default factor if the binding has not specified one.
        /// </summary>
        const double DefaultFactor = -0.05;

        /// <summary>
        /// Multiples a double value by a factor (the supplied parameter)
        /// </summary>
        /// <param name="value">The double value to be converted</param>
        /// <param name="targetType">Not used</param>
        /// <param name="parameter">A double value where the value will be multiplied by</param>
        /// <param name="culture">Not Used</param>
        /// <returns>The converted double value, or 0 if the value is not a double</returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The parameter must be a string. An unparseable one throws, and it is parsed with the
            // invariant culture. With no parameter, -0.05 applies, so 200 becomes -10.
            var factor = (parameter != null) ? Double.Parse((string)parameter, CultureInfo.InvariantCulture) : DefaultFactor;
            // Only a boxed double is multiplied. An int value gives 0.
            return value is double ? (double)value * factor : 0;
        }

        /// <summary>
        /// Back conversion not supported
        /// </summary>
        /// <returns>The value unchanged</returns>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value;
        }
    }
}
