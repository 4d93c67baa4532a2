/*
 * Shows a bound value unless it is missing or empty: a string is visible only when non-empty, any
 * other non-null object is visible, and null collapses.
 */
using System;
using Cirrious.CrossCore.Converters;
using Cirrious.CrossCore.UI;
using Cirrious.MvvmCross.Plugins.Visibility;

namespace GarvaTo.Converters
{
    public class InvertedNullOrEmptyToVisibilityConverter : MvxBaseVisibilityValueConverter
    {
        protected override MvxVisibility Convert(object value, object parameter, System.Globalization.CultureInfo culture)
        {
            var valueStr = value as string;
            if (valueStr != null)
            {
                return !string.IsNullOrEmpty(valueStr) ? MvxVisibility.Visible : MvxVisibility.Collapsed;
            }

            // Non-string values are visible whatever their content, so a bound 0 or false still
            // shows.
            if ( value != null )
            {
                return MvxVisibility.Visible;
            }

            return MvxVisibility.Collapsed;
        }
    }
}
