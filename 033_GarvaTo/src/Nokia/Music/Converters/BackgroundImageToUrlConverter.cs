/*
 * Binding converter that turns a BackgroundImage into its Url string so a view can show the image.
 */
namespace Nokia.Music.Converters
{
    using Cirrious.CrossCore;
    using Cirrious.CrossCore.Converters;
    using System;
    using System.Globalization;
    using Nokia.Music.ViewModels;

    public class BackgroundImageToUrlConverter : IMvxValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The as cast gives null instead of throwing when the value is another type.
            BackgroundImage image = value as BackgroundImage;
            // Every background image is given by its URL; null and other objects map to null.
            if (image != null)
            {
                return image.Url;
            }

            return null;
        }

        /// <summary>
        /// Binding is one-way only; a two-way binding that reaches ConvertBack throws
        /// NotSupportedException.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
