namespace Nokia.Music.Converters
{
    using System;
    using System.Globalization;
    using System.Linq;
    using Cirrious.CrossCore.Converters;
    using Cirrious.CrossCore.UI;
    using Cirrious.MvvmCross.Plugins.Visibility;
    using Nokia.Music.Strings;

    public sealed class InvertedBooleanToVisibilityConverter : MvxBaseVisibilityValueConverter
    {
        protected override MvxVisibility Convert(object value, object parameter, CultureInfo culture)
        {
            // The value must be a non-null bool; null or another type throws on the cast.
            return ((bool)value) == false ? MvxVisibility.Visible : MvxVisibility.Collapsed;
        }
    }
}
