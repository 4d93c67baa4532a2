namespace Nokia.Music.Converters
{
    using System;
    using System.Globalization;
    using System.Linq;
    using Cirrious.CrossCore.Converters;
    using Cirrious.CrossCore.UI;
    using Cirrious.MvvmCross.Plugins.Visibility;
    using Nokia.Music.Strings;

    public sealed class InvertedCountToVisibilityConverter : MvxBaseVisibilityValueConverter
    {
        protected override MvxVisibility Convert(object value, object parameter, CultureInfo culture)
        {
            // A null value counts as zero, so an unset count is shown when the parameter is zero
            // or more.
            value = value ?? 0;
            // The value must be a boxed int, or the cast throws. The parameter is the inclusive
            // upper bound, e.g. parameter 0 shows only for a count of 0.
            return (int)value <= System.Convert.ToInt32(parameter) ? MvxVisibility.Visible : MvxVisibility.Collapsed;
        }
    }
}
