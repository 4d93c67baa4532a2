using System;
using System.Linq;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Data;

namespace Nokia.Noa.Sdk.Common
{
    /// <summary>
    /// XAML element
    /// reverse oeprations between boolean true/false
    /// </summary>
    public class InverseBooleanConverter : IValueConverter
    {
        /// <summary>
        /// Reverse operation from <paramref name="value"/> to boolean
        /// </summary>
        /// <param name="value">value to reverse</param>
        /// <param name="targetType">type to reverse</param>
        /// <param name="parameter">parameter to reverse</param>
        /// <param name="language">language to reverse</param>
        /// <returns>A bool inverse of the value passed</returns>
        public object Convert(object value, Type targetType, object parameter, string language)
        {
            // Only a bool target is accepted; binding to any other property type throws.
            if (targetType != typeof(bool))
                throw new InvalidOperationException("The target type must be of type boolean.");

            // The cast throws on null or a non-bool value, including a bool? that holds null.
            return !(bool)value;
        }

        /// <summary>
        /// Reverse operation from boolean to <paramref name="value"/> 
        /// </summary>
        /// <param name="value">value to convert back</param>
        /// <param name="targetType">type to convert back</param>
        /// <param name="parameter">parameter to convert back</param>
        /// <param name="language">language to convert back</param>
        /// <returns>A bool representing the value passed reversed</returns>
        public object ConvertBack(object value, Type targetType, object parameter, string language)
        {
            // Negation is its own inverse, so ConvertBack applies the same rule as Convert.
            if (targetType != typeof(bool))
                throw new InvalidOperationException("The target type must be of type boolean.");

            return !(bool)value;
        }
    }
}
