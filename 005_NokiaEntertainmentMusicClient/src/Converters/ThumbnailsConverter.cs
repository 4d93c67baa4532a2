/*
 * Picks one artwork URI out of a size-keyed thumbnail dictionary, with the XAML converter
 * parameter naming the size key to look up.
 */
using System;
using System.Collections.Generic;
using Windows.UI.Xaml.Data;

namespace Nokia.Entertainment.Music.Client.Converters
{
    internal sealed class ThumbnailsConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, string language)
        {
            var thumbnails = value as Dictionary<string, Uri>;
            var size = parameter as string;
            if (thumbnails != null && size != null)
            {
                Uri artworkUrl;
                // A missing key leaves artworkUrl null, so the binding gets null instead of an
                // exception.
                thumbnails.TryGetValue(size, out artworkUrl);
                return artworkUrl;
            }

            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, string language)
        {
            throw new NotSupportedException();
        }
    }
}
