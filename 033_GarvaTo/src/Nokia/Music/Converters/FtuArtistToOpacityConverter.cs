/*
 * Returns full opacity when an artist is bound, and otherwise the opacity given as a string
 * parameter.
 */
namespace Nokia.Music.Converters
{
    using System;
    using System.Globalization;
    using Cirrious.CrossCore.Converters;

    public class FtuArtistToOpacityConverter : IMvxValueConverter
    {
        private const double FullOpacity = 1.0d;

        public object Convert(object artist, Type targetType, object defaultOpacity, CultureInfo culture)
        {
            double parsed;
            // A bound artist, a missing parameter or an unparsable one each give 1.0. With no
            // artist and a parameter that parses to 0.4, the result is 0.4.
            if (artist != null || defaultOpacity == null || !double.TryParse(defaultOpacity as string, out parsed))
            {
                return FullOpacity;
            }

            return parsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }
}
