namespace Nokia.Music.Converters
{
    using System;
    using System.Globalization;
    using System.Linq;
    using Cirrious.CrossCore.Converters;
    using Cirrious.CrossCore.UI;
    using Cirrious.MvvmCross.Plugins.Visibility;
    using Nokia.Music.Strings;

    public sealed class CountToVisibilityConverter : MvxBaseVisibilityValueConverter
    {
        protected override MvxVisibility Convert(object value, object parameter, CultureInfo culture)
        {
            int countFromString;
            // A value that does not parse as an int counts as 0. A null value throws on ToString.
            int.TryParse(value.ToString(), out countFromString);

            // Without a parameter the element shows from one item up; a parameter that isn't an
            // int throws.
            var minimumToShow = parameter != null ? int.Parse(parameter.ToString()) : 1;
            return countFromString >= minimumToShow ? MvxVisibility.Visible : MvxVisibility.Collapsed;
        }
    }
}
