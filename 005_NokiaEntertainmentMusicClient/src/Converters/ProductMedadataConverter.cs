/*
 * Builds a one-line product summary of first genre, release month and year, and label, e.g. "Pop,
 * March 2014, SomeLabel" for a release on 2014-03-10.
 */
using Nokia.Music.Types;
using System;
using System.Linq;
using Windows.UI.Xaml.Data;

namespace Nokia.Entertainment.Music.Client.Converters
{
    public sealed class ProductMedadataConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, string language)
        {
            // Anything other than a Product, including null, shows as empty text.
            if (!(value is Product))
            {
                return string.Empty;
            }

            Product product = (Product)value;

            var genre = product.Genres.FirstOrDefault();
            var genreName = (genre != null) ? genre.Name : string.Empty;

            // MMMM gives the full month name in the current culture; with no genre the text starts
            // with ", ".
            return string.Format("{0}, {1:MMMM} {2}, {3}", genreName, product.StreetReleaseDate, product.StreetReleaseDate.Year, product.Label);
        }

        public object ConvertBack(object value, Type targetType, object parameter, string language)
        {
            throw new NotSupportedException();
        }

        #endregion
    }
}
