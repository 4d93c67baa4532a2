/*
 * Formats a gig venue as its name followed by a localised distance, choosing miles or kilometres
 * from the current culture.
 */
namespace Nokia.Media.MusicClient.Converters
{
    using System;
    using System.Globalization;
    using System.Linq;
    using System.Windows.Data;
    using Music.Private.Types.Gigs;
    using Translations;

    public class VenueNameAndDistanceConverter : IValueConverter
    {
        private static readonly string[] CulturesUsingMiles = new[] { @"en-US", @"en-GB" };
        private static readonly CultureInfo DefaultCulture = new CultureInfo(@"en-US");

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Anything other than a Venue, including null, yields null rather than an exception.
            var venue = value as Venue;
            if (venue == null)
            {
                return null;
            }

            // The binding's culture argument is overwritten with CultureInfo.CurrentCulture, so
            // only the current culture decides the unit. Because the name must match exactly,
            // en-AU gets kilometres.
            culture = CultureInfo.CurrentCulture;
            string distance;
            if (culture != null && CulturesUsingMiles.Contains(culture.Name))
            {
                // Only exactly one mile takes the singular resource; 0 or 2 miles take the plural
                // one.
                if (venue.DistanceInMiles == 1)
                {
                    distance = string.Format(Resource.GigFinderDistanceMile, venue.DistanceInMiles);
                }
                else
                {
                    distance = string.Format(Resource.GigFinderDistanceMiles, venue.DistanceInMiles);
                }
            }
            else
            {
                distance = string.Format(Resource.GigFinderDistanceKilometres, venue.DistanceInKilometres);
            }

            return string.Format(@"{0}, {1}", venue.Name, distance);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}
