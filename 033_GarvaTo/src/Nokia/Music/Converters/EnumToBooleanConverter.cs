namespace Nokia.Music.Converters
{
    using System;
    using System.Globalization;
    using System.Linq;
    using Cirrious.CrossCore.Converters;

    /// <summary>
    /// True when the enum value's name is one of the names in the parameter, separated by '|'
    /// (e.g. "Playing|Paused"); names match exactly.
    /// </summary>
    public class EnumToBooleanConverter : MvxValueConverter<Enum, bool>
    {
        protected override bool Convert(Enum value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null || parameter == null)
            {
                return false;
            }

            return parameter.ToString().Split('|').Contains(value.ToString());
        }
    }
}
