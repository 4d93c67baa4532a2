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
    /// Parameter is a '|' separated list of enum member names; the element shows only when the
    /// value matches one.
    /// </summary>
    public sealed class EnumToVisibilityConverter : MvxBaseVisibilityValueConverter
    {
        protected override MvxVisibility Convert(object value, object parameter, CultureInfo culture)
        {
            if (value == null || parameter == null)
            {
                return MvxVisibility.Collapsed;
            }
            var state = value.ToString();
            var states = parameter.ToString().Split('|').ToList();
            return states.Contains(state) ? MvxVisibility.Visible : MvxVisibility.Collapsed;
        }
    }
}
