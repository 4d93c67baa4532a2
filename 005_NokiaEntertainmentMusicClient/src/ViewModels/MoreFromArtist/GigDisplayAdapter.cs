using System;
using System.Globalization;
using System.Linq;
using System.Text;

using Nokia.Music.Private.Types.Gigs;
using Nokia.Music.Types;

namespace Nokia.Entertainment.Music.Client.ViewModels.MoreFromArtist
{
    /// <summary>
    /// Adaptor class for presenting a gig in a UI element.
    /// </summary>
    public sealed class GigDisplayAdapter
    {
        private readonly Gig _gig;

        /// <summary>
        /// Initializes a new instance of the <see cref="GigDisplayAdapter"/> class.
        /// </summary>
        /// <param name="gig">The gig to adapt.</param>
        public GigDisplayAdapter(Gig gig)
        {
            // Every property dereferences _gig, so a null gig is rejected here.
            if (gig == null)
            {
                throw new ArgumentNullException("gig");
            }

            this._gig = gig;
        }

        /// <summary>
        /// Gets the name of the event or gig.
        /// </summary>
        public string Name
        {
            get
            {
                // Falls back to the main performer, which can itself be empty.
                if (string.IsNullOrEmpty(this._gig.Name))
                {
                    return this.Artist;
                }

                return this._gig.Name;
            }
        }

        /// <summary>
        /// Gets the name of the main performer at the event or gig.
        /// </summary>
        public string Artist
        {
            get
            {
                var artists = this._gig.Performers;
                if (artists == null || artists.Count == 0)
                {
                    return string.Empty;
                }

                // Only the first performer is treated as the main artist.
                Artist artist = artists[0];
                return artist.Name;
            }
        }

        /// <summary>
        /// Gets the name of the venue.
        /// </summary>
        public string Venue
        {
            get
            {
                Venue venue = this._gig.Venue;

                if (venue == null)
                {
                    return string.Empty;
                }

                string name = venue.Name;

                // Falls back from name to address to city, using the first one that is not empty.
                if (string.IsNullOrEmpty(name))
                {
                    name = venue.Address;
                }

                if (string.IsNullOrEmpty(name))
                {
                    name = venue.City;
                }

                // Distance is appended only when it was supplied and is positive, so a reported 0
                // never shows as "0 km".
                if (venue.DistanceProvided && venue.DistanceInKilometres > 0) // display distance only if proper value exists.
                {
                    RegionInfo currentRegion = RegionInfo.CurrentRegion;
                    // The unit follows the current region, for example ", 12 km" in a metric
                    // region and ", 7.5 miles" otherwise.
                    if (currentRegion.IsMetric)
                    {
                        name += string.Format(", {0} km", venue.DistanceInKilometres);
                    }
                    else
                    {
                        name += string.Format(", {0} miles", venue.DistanceInMiles);
                    }
                }

                // Null when name, address and city are all missing and no distance was added.
                return name ?? string.Empty;
            }
        }

        /// <summary>
        /// Gets the name of the venue in a format suitable to display as the body of a tile.
        /// </summary>
        public string FullVenue
        {
            get
            {
                Venue venue = this._gig.Venue;

                if (venue == null)
                {
                    return string.Empty;
                }

                // Each separator is added only when text already exists and the next part is
                // present, for example "Hall, 1 Main St, Leeds LS1" or just "Leeds" when only the
                // city is set.
                StringBuilder sb = new StringBuilder(venue.Name);

                if (sb.Length != 0 && !string.IsNullOrEmpty(venue.Address))
                {
                    sb.Append(", ");
                }

                // Trailing commas are removed from the address so that a ", " separator after it
                // does not give a doubled comma.
                sb.Append((venue.Address ?? string.Empty).TrimEnd(','));

                if (sb.Length != 0 && !string.IsNullOrEmpty(venue.City))
                {
                    sb.Append(", ");
                }

                sb.Append(venue.City);

                if (sb.Length != 0 && !string.IsNullOrEmpty(venue.PostalCode))
                {
                    sb.Append(" ");
                }

                sb.Append(venue.PostalCode);

                return sb.ToString();
            }
        }

        /// <summary>
        /// Gets the name of the venue in a format suitable to use as a query for the location services.
        /// </summary>
        public string SearchVenue
        {
            get
            {
                Venue venue = this._gig.Venue;

                if (venue == null)
                {
                    return string.Empty;
                }

                // A postal code is preferred over everything else as the location search query.
                if (!string.IsNullOrEmpty(venue.PostalCode))
                {
                    return venue.PostalCode;
                }

                if (!string.IsNullOrEmpty(venue.Address) && !string.IsNullOrEmpty(venue.City))
                {
                    return string.Format("{0}, {1}", venue.Address, venue.City);
                }

                if (!string.IsNullOrEmpty(venue.Name) && !string.IsNullOrEmpty(venue.Address))
                {
                    return string.Format("{0}, {1}", venue.Name, venue.Address);
                }

                // May return null when the venue has no name.
                return venue.Name;
            }
        }

        /// <summary>
        /// Gets the latitude of the core venue.
        /// </summary>
        public double Latitude
        {
            get
            {
                // Unlike the string properties, this throws NullReferenceException when the gig
                // has no venue.
                return this._gig.Venue.Latitude;
            }
        }

        /// <summary>
        /// Gets the longitude of the core venue.
        /// </summary>
        public double Longitude
        {
            get
            {
                return this._gig.Venue.Longitude;
            }
        }

        /// <summary>
        /// Gets the performance start time in the local format HH:mm.
        /// </summary>
        public string StartTime
        {
            get
            {
                if (this.UseDate && !this._gig.DateOnly)
                {
                    // HH gives a 24-hour clock whatever the culture; the time is omitted for gigs
                    // that are marked date-only.
                    return string.Format("{0:HH:mm}", this._gig.StartTime);
                }

                return string.Empty;
            }
        }

        /// <summary>
        /// Gets the performance start date in the local format dd.
        /// </summary>
        public string Day
        {
            get
            {
                if (this.UseDate)
                {
                    return string.Format("{0:dd}", this._gig.StartTime);
                }

                return string.Empty;
            }
        }

        /// <summary>
        /// Gets the localised name of the performance start month.
        /// </summary>
        public string Month
        {
            get
            {
                if (!this.UseDate)
                {
                    return string.Empty;
                }

                // Month runs from 1 to 12, while MonthNames starts at index 0.
                return CultureInfo.CurrentCulture.DateTimeFormat.MonthNames[this._gig.StartTime.Month - 1];
            }
        }

        /// <summary>
        /// A start time in year 1 is treated as "no date", so the date and time properties then
        /// return empty strings.
        /// </summary>
        private bool UseDate
        {
            get
            {
                return this._gig.StartTime.Year != DateTime.MinValue.Year;
            }
        }
    }
}
