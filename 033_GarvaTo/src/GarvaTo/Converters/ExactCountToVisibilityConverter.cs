using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using Cirrious.CrossCore.UI;
using Cirrious.MvvmCross.Plugins.Visibility;

namespace GarvaTo.Converters
{
    /// <summary>
    /// The exact count to visibility converter converts a number into a visibility
    /// value if its equal to the passed in value.
    /// </summary>
    public class ExactCountToVisibilityConverter : MvxBaseVisibilityValueConverter
    {   
        /// <summary>
        /// Convers an integer to a visibility type if it exactly the same as the parameter passed in.
        /// </summary>
        /// <param name="value">The number to convert, if null then 0 is assumed</param>
        /// <param name="parameter">The exact number that needs to match for Collapsed to be returned.</param>
        /// <param name="culture">Ignored</param>
        /// <returns>If the number supplied is equal to the number provided in the parameter, Collapsed is returned.  Otherwise Visible is returned.</returns>
        protected override MvxVisibility Convert(object value, object parameter, CultureInfo culture)
        {
            // Null is treated as a count of 0.
            value = value ?? 0;
            // The value must be a boxed int and the parameter a boxed long, or the cast throws. A
            // long outside the int range throws on conversion. For example, count 3 with parameter
            // 3L gives Collapsed.
            return (int)value == System.Convert.ToInt32((long) parameter) ? MvxVisibility.Collapsed : MvxVisibility.Visible;
        }
    }
}
