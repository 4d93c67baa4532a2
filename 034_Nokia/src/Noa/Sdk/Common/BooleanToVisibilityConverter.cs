using System;
using System.Collections.Generic;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Data;

namespace Nokia.Noa.Sdk.Common
{
    /// <summary>
    /// Converter for boolean to visibility and vice-versa
    /// </summary>
    public class BooleanToVisibilityConverter : IValueConverter
    {
        /// <summary>
        /// Convert boolean to a visibility, reverse the operation if parameter is "true"
        /// </summary>
        /// <param name="value">
        ///     value to convert. Can be either as <see cref="bool"/> or <see cref="bool?"/>.
        ///     Any other case will result in returned value Visibilty.Collapsed
        /// </param>
        /// <param name="targetType">type to convert</param>
        /// <param name="parameter">parameter neede to reverse the operation</param>
        /// <param name="language">not used</param>
        /// <returns>the visibility of the two-state object</returns>
        public object Convert(object value, Type targetType, object parameter, string language)
        {
            // Anything that is not a bool or bool? counts as false, so a null or wrong-typed value
            // gives Collapsed.
            bool visible = false;

            if (value is bool)
                visible = (bool)value;
            else if (value is bool?)
                visible = ((bool?)value).GetValueOrDefault();
           
            // The parameter must be the string "true" or "false", in any case; any other string
            // makes bool.Parse throw, and a non-string throws on the cast.
            if (parameter != null && bool.Parse((string)parameter))
                visible = !visible;

            // Hidden state maps to Collapsed, never to Hidden, so the element takes no layout
            // space.
            return visible ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        /// Convert a visibility to a boolean
        /// </summary>
        /// <param name="value">the value to convert</param>
        /// <param name="targetType">the type to target</param>
        /// <param name="parameter">parameter with the same semantic of the <see cref="Convert"/> paramter</param>
        /// <param name="language">notused</param>
        /// <returns>true for Visibility.Visible and false otherwise</returns>
        public object ConvertBack(object value, Type targetType, object parameter, string language)
        {
            // Anything that is not exactly Visibility.Visible converts back to false.
            bool visible = value is Visibility && (Visibility)value == Visibility.Visible;

            // This uses ToString rather than a cast, so a boxed bool parameter is accepted here
            // but not in Convert.
            if (parameter != null && bool.Parse(parameter.ToString()))
                visible = !visible;

            return visible;
        }
    }
}
