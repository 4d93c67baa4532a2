/*
 * Maps a boolean to an opacity for XAML bindings: true gives 1.0 and false gives 0.4, and any
 * non-null converter parameter swaps the two.
 */
using System;
using Windows.UI.Xaml.Data;

namespace Nokia.Entertainment.Music.Client.Converters
{
    internal sealed class BooleanToEnabledOpacityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, string language)
        {
            // Null and non-boolean values count as false.
            var isEnabled = value is bool && (bool)value;
            if (parameter != null)
            {
                isEnabled = !isEnabled;
            }
            return isEnabled ? 1.0 : 0.4;
        }

        public object ConvertBack(object value, Type targetType, object parameter, string language)
        {
            //Not needed
            return null;
        }
    }
}
