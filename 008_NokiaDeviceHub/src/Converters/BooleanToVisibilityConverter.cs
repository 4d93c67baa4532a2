using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace Nokia.DeviceHub.Converters
{
    /// <summary>
    /// True gives Visible, anything else Collapsed; with the parameter "Inverse" the other way round.
    /// </summary>
    public class BooleanToVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            bool visible = value is bool && (bool)value;
            if ("Inverse".Equals(parameter)) visible = !visible;
            return visible ? Visibility.Visible : Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            bool visible = value is Visibility && (Visibility)value == Visibility.Visible;
            return "Inverse".Equals(parameter) ? !visible : visible;
        }
    }
}
