/*
 * Holds a gig venue parsed from one JSON object by FromJToken, which copies each field from its
 * lowercase key. The miles distance and the DistanceProvided flag are both derived from the single
 * "distance" value. Image URIs come back as a list of strings through CreateStrings, and Uri
 * converts UriString when it is read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace Nokia.Music.Private.Types.Gigs
{
    /// <summary>
    /// Provides details for a venue
    /// </summary>
    public sealed class Venue
    {
        public string Address
        {
            get;
            set;
        }

        public string Name
        {
            get;
            set;
        }

        public string Id
        {
            get;
            set;
        }

        public string Type
        {
            get;
            set;
        }

        public string Country
        {
            get;
            set;
        }

        public string Description
        {
            get;
            set;
        }

        public string UriString
        {
            get;
            set;
        }

        public double Latitude
        {
            get;
            set;
        }

        public double Longitude
        {
            get;
            set;
        }

        public string City
        {
            get;
            set;
        }

        public string State
        {
            get;
            set;
        }

        public string Phone
        {
            get;
            set;
        }

        public int DistanceInKilometres
        {
            get;
            set;
        }

        public int DistanceInMiles
        {
            get;
            set;
        }

        public bool DistanceProvided
        {
            get;
            set;
        }

        public string PostalCode
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the image uris of the venue
        /// </summary>
        public IList<string> Images
        {
            get;
            set;
        }

        public Uri Uri
        {
            get
            {
                // Builds a new Uri on every read, so a null or relative UriString throws instead
                // of returning null.
                return new Uri(this.UriString, UriKind.Absolute);
            }
        }

        internal static Venue FromJToken(JToken item)
        {
            Venue venue = new Venue();

            venue.Name = item.Value<string>("name");
            venue.Address = item.Value<string>("address");
            venue.Id = item.Value<string>("id");
            venue.Type = item.Value<string>("type");
            venue.Country = item.Value<string>("country");
            venue.Description = item.Value<string>("description");
            venue.UriString = item.Value<string>("uri");
            venue.Latitude = item.Value<double>("latitude");
            venue.Longitude = item.Value<double>("longitude");
            // Needs an "images" array: when the key is absent, Value<JArray> yields null and
            // CreateStrings cannot enumerate it.
            venue.Images = CreateStrings(item.Value<JArray>("images"));
            venue.City = item.Value<string>("city");
            venue.State = item.Value<string>("state");
            venue.Phone = item.Value<string>("phone");
            venue.DistanceInKilometres = item.Value<int>("distance");
            // Divides kilometres by 1.609344 and rounds. For example, a distance of 10 gives
            // 6.2137 and then 6 miles; when the key is missing, both distances are 0.
            venue.DistanceInMiles = (int)Math.Round(item.Value<int>("distance") / MilesToKilometres);
            // Tells a real zero distance apart from an absent one, since Value<int> returns 0 in
            // both cases.
            venue.DistanceProvided = item.SelectToken("distance") != null;
            venue.PostalCode = item.Value<string>("postalcode");
            return venue;
        }

        private const double MilesToKilometres = 1.609344;

        private static IList<string> CreateStrings(JArray array)
        {
            // Drops null elements and converts each remaining element to its string value,
            // returning a new list.
            return array.Where(item => item != null).Select(item => item.Value<string>()).ToList();
        }
    }
}
