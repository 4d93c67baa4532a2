/*
 * Binds a BackgroundImage to its Url, but only when its Type is BackgroundImageType.Resource. Back
 * conversion throws NotSupportedException.
 */
using System;
using Cirrious.CrossCore.Converters;
using GarvaTo.ViewModels;

namespace GarvaTo.Converters
{
    public class BackgroundImageToUrlConverter : IMvxValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var backgroundImage = value as BackgroundImage;
            if (backgroundImage != null && backgroundImage.Type == BackgroundImageType.Resource)
            {
                return backgroundImage.Url;
            }

            // Null covers a non-resource image, a null value and any value that is not a
            // BackgroundImage, since the 'as' cast gives null.
            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
