namespace Nokia.Music.Converters
{
    using System;
    using System.Globalization;
    using Cirrious.CrossCore.UI;
    using Cirrious.MvvmCross.Plugins.Visibility;

    /// <summary>
    /// Converter which collapses the element when the string is not null or empty
    /// </summary>
    public class InvertedNullOrEmptyToVisibilityConverter : MvxBaseVisibilityValueConverter
    {
        protected override MvxVisibility Convert(object value, object parameter, CultureInfo culture)
        {
            // The cast throws for non-string values. Null and empty strings both leave the element
            // visible.
            if (!string.IsNullOrEmpty((string)value))
            {
                return MvxVisibility.Collapsed;
            }

            return MvxVisibility.Visible;
        }
    }
}
