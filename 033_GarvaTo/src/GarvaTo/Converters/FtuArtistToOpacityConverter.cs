/*
 * Dims a placeholder when no artist is bound: a null artist with a parameter string that parses as
 * a double yields that double, so null with "0.4" gives 0.4, and any other case gives full opacity
 * 1.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using Cirrious.CrossCore.Converters;

namespace GarvaTo.Converters
{
    public class FtuArtistToOpacityConverter : IMvxValueConverter
    {
        private const double FullOpacity = 1d;

        public object Convert(object artist, Type targetType, object defaultOpacity, CultureInfo culture)
        {
            double levelOfOpacity;
            // TryParse uses the current culture, and a non-string parameter makes 'as' give null,
            // so parsing fails and 1 is returned.
            return (artist == null && defaultOpacity != null && double.TryParse(defaultOpacity as string, out levelOfOpacity)) 
                ? levelOfOpacity
                : FullOpacity;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}
