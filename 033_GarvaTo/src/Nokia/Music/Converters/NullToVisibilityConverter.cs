namespace Nokia.Music.Converters
{
    using System;
    using System.Globalization;
    using System.Linq;
    using Cirrious.CrossCore.Converters;
    using Cirrious.CrossCore.UI;
    using Cirrious.MvvmCross.Plugins.Visibility;
    using Nokia.Music.Strings;

    /// <summary>
    /// Collapses the element when the bound value is null and shows it for any other value,
    /// including empty strings and zero.
    /// </summary>
    public sealed class NullToVisibilityConverter : MvxBaseVisibilityValueConverter
    {
        protected override MvxVisibility Convert(object value, object parameter, CultureInfo culture)
        {
            return value == null ? MvxVisibility.Collapsed : MvxVisibility.Visible;
        }
    }
}
