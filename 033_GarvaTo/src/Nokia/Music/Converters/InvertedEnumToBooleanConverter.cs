namespace Nokia.Music.Converters
{
    using System;

    /// <summary>
    /// Convert a bool to the specified ENum - reversed version off the usual conversion.
    /// </summary>
    public class InvertedEnumToBooleanConverter : EnumToBooleanConverter
    {
        /// <summary>
        /// Convert an enum to a boolean.
        /// </summary>
        /// <param name="value">A generic enum.</param>
        /// <param name="targetType">Ignored.</param>
        /// <param name="parameter">The enum to convert to a bool.</param>
        /// <param name="culture">Ignored.</param>
        /// <returns>A bool which indicates reversed equality.</returns>       
        protected override bool Convert(Enum value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The base result is negated, so this returns true when the value does not match the
            // parameter.
            return !base.Convert(value, targetType, parameter, culture);
        }
    }
}
