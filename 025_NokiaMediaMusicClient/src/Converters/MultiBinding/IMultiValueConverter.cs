using System;
using System.Globalization;

namespace Nokia.Media.MusicClient.Converters.MultiBinding
{
    /// <summary>
    /// The multi-binding counterpart of a single-value converter: many source values are turned
    /// into one target value.
    /// </summary>
    public interface IMultiValueConverter
    {
        /// <summary>
        /// Converts values from a multi binding into a single value.  Implementing classes are required to provide this method.
        /// </summary>        
        /// <param name="values">Array of values to be converted into a single output.</param>
        /// <param name="targetType">Intended type of the output value to be returned.</param>
        /// <param name="parameter">An optional object parameter that can be passed into the conversion method.  To be used by implementing classes that may require extra inputs.</param>
        /// <param name="culture">Culture information for the conversion.</param>
        /// <returns>Object containing the converted representation of the input values.</returns>
        Object Convert(Object[] values, Type targetType, Object parameter, CultureInfo culture);

        /// <summary>
        /// Converts a single value to the specified array of target types.  This method is optional for implementing classes and will not be called by the framework
        /// if they elect to ignore it.
        /// </summary>        
        /// <param name="value">Source object value to be converted into the provided target types.</param>
        /// <param name="targetTypes">Array of types to convert the value into.</param>
        /// <param name="parameter">An optional object parameter that can be passed into the conversion method.  To be used by implementing classes that may require extra inputs.</param>
        /// <param name="culture">Culture information for the conversion.</param>
        /// <returns>Array of objects containing the converted representation of the provided value using the target types provided.</returns>
        Object[] ConvertBack(Object value, Type[] targetTypes, Object parameter, CultureInfo culture);
    }
}
