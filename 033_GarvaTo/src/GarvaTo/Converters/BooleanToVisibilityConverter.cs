using System;
using System.Globalization;
using Cirrious.CrossCore.Converters;
using Cirrious.CrossCore.UI;
using Cirrious.MvvmCross.Plugins.Visibility;

namespace GarvaTo.Converters
{
    /// <summary>
    /// Converts a boolean to a visibility
    /// </summary>
    public sealed class BooleanToVisibilityConverter : MvxBaseVisibilityValueConverter
    {
        /// <summary>
        /// Converts a boolean value to a visibility
        /// </summary>
        /// <param name="value">A boolean value</param>
        /// <param name="parameter">Not used</param>
        /// <param name="culture">Not used</param>
        /// <returns>If value is true, Visible, else Collapsed</returns>
        protected override MvxVisibility Convert(object value, object parameter, CultureInfo culture)
        {
            // True shows and false collapses. A null or non-bool value throws on the cast.
            return (bool)value ? MvxVisibility.Visible : MvxVisibility.Collapsed;
        }
    }
}
