using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace Nokia.Noa.Sdk.Utilities.Converters
{
    /// <summary>
    /// Converts an input System.Boolean to a System.Windows.Visibility.
    /// </summary>
    /// <remarks>
    /// True == Visible, False == Collapsed
    /// </remarks>
    public class BooleanToVisibilityConverter : IValueConverter
    {
        #region IValueConverter Members

        /// <summary>
        /// Convert a boolean into a visibility.
        /// </summary>
        /// <param name="value">The boolean value.</param>
        /// <param name="targetType">The desired target type (what we're converting to); will always be a Visibility.</param>
        /// <param name="parameter">Pass in 'true' to invert the boolean.</param>
        /// <param name="culture"></param>
        /// <returns>Returns Visibility.</returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Stays false for null or any non-bool value, so those inputs show as Collapsed.
            bool valueAsBool = false;
            
            if (value is bool)
                valueAsBool = (bool)value;
            else if (value is bool?)
                valueAsBool = ((bool?)value).GetValueOrDefault();

            if (parameter != null)
            {
                // The parameter must be a string reading "true" or "false" in any case. Another
                // type throws InvalidCastException, and other text throws FormatException.
                bool invert = bool.Parse((string)parameter);
                if (invert)
                    valueAsBool = !valueAsBool;
            }

            if (valueAsBool)
                return Visibility.Visible;
            else
                return Visibility.Collapsed;
        }

        /// <summary>
        /// Convert a visibility back into a boolean
        /// </summary>
        /// <param name="value">The visibility (Visible or Collapsed).</param>
        /// <param name="targetType">Target type, i.e. type we're converting to; will always be boolean.</param>
        /// <param name="parameter">Pass in "true" to invert the conversion.</param>
        /// <param name="culture"></param>
        /// <returns></returns>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Only Visible maps to true; any other value, including null, maps to false.
            bool convertedValue = value is Visibility && (Visibility)value == Visibility.Visible;
            
            if (parameter != null)
            {
                // Unlike Convert, a bool parameter is taken directly, and anything else is parsed
                // from its ToString text.
                bool invert = parameter is bool ? (bool)parameter : bool.Parse(parameter.ToString());
                if (invert)
                    convertedValue = !convertedValue;
            }
            return convertedValue;
        }

        #endregion IValueConverter Members
    }
}
