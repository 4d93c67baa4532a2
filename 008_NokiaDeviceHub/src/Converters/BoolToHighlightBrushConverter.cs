using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;

namespace Nokia.DeviceHub.Converters
{
    /// <summary>
    /// True gives the phone's accent brush (a highlighted item), false the foreground brush.
    /// </summary>
    public class BoolToHighlightBrushConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string key = value is bool && (bool)value ? "PhoneAccentBrush" : "PhoneForegroundBrush";
            return Application.Current.Resources.Contains(key) ? Application.Current.Resources[key] : null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
