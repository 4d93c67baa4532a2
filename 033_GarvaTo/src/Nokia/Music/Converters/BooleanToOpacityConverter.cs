/*
 * Maps a boolean to an opacity: true gives 1.0, and false gives the string parameter read as a
 * number, or DefaultOpacity (0.5) when it cannot be parsed or lies outside 0 to 1.
 */
namespace Nokia.Music.Converters
{
    using System;
    using Cirrious.CrossCore;
    using Cirrious.CrossCore.Converters;
    using Nokia.Music.Features.Environment;

    public class BooleanToOpacityConverter : IMvxValueConverter
    {
        public static readonly double DefaultOpacity = 0.5;
        
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            double convertParam;

            // The string cast throws InvalidCastException for a non-string parameter. A null
            // parameter fails TryParse and gets the default. Parsing uses the current culture.
            if (!double.TryParse((string)parameter, out convertParam))
            {
                convertParam = DefaultOpacity;
            }

            // A parameter of "1.5" or "-0.2" is rejected here and becomes 0.5.
            if (convertParam > 1 || convertParam < 0)
            {
                convertParam = DefaultOpacity;
            }

            // Null and non-boolean values show fully opaque.
            if (value == null || !(value is bool))
            {
                return 1.0;
            }

            return (bool)value ? 1.0 : convertParam;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
