namespace Nokia.Music.Converters
{
    using Cirrious.CrossCore;
    using Cirrious.CrossCore.Converters;
    using System;
    using System.Globalization;
    using Nokia.Music.ViewModels;
    using Nokia.Music.Features.Images;

    public class BackgroundImageToUrlConverter : IMvxValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            BackgroundImage image = value as BackgroundImage;
            // Only Url-typed images give a value. Null, other objects and other image types all
            // map to null.
            if (image != null && image.Type == BackgroundImageType.Url)
            {
                return image.Url;
            }

            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // One-way converter.
            throw new NotSupportedException();
        }
    }
}
