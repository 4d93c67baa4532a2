/*
 * Builds a query for event recommendations and parses the list under ArrayNameItems into Gig
 * objects. The query always carries a location and a page size. It then adds at most one search
 * criterion, chosen by priority, followed by optional location filtering and a date range. The
 * header set built here is empty.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading.Tasks;
using Nokia.Music.Commands;
using Nokia.Music.Internal;
using Nokia.Music.Private.Internal;
using Nokia.Music.Types;

namespace Nokia.Music.Private.Commands
{
    /// <summary>
    /// This Command retrieves a list of Gig Recommendations but using the existing Command framework.
    /// </summary>
    internal sealed class GetGigsCommand : JsonMusicClientCommand<ListResponse<Types.Gigs.Gig>>
    {
        public Location Location { get; set; }

        public int TotalCount { get; set; }

        public string SearchQuery { get; set; }

        public string ArtistName { get; set; }

        public string ArtistId { get; set; }

        public string VenueId { get; set; }

        public bool FilterByLocation { get; set; }

        public DateTime? StartDate { get; set; }

        public DateTime? EndDate { get; set; }

        internal override void AppendUriPath(StringBuilder uri)
        {
            uri.AppendFormat("events/recommendations/");
        }

        internal override Task<Dictionary<string, string>> BuildRequestHeadersAsync()
        {
            return Task.FromResult(new Dictionary<string, string>());
        }

        internal override List<KeyValuePair<string, string>> BuildQueryStringParams()
        {
            // A zero or negative count throws before any other parameter is read.
            if (TotalCount <= 0)
            {
                throw new ArgumentNullException("TotalCount", "TotalCount must be > 0");
            }

            // Location is converted with ToString, so a null Location throws a
            // NullReferenceException here.
            var queryParams = new List<KeyValuePair<string, string>>
            {
                 new KeyValuePair<string, string>(ParamLocation, Location.ToString()),
                 new KeyValuePair<string, string>(PagingItemsPerPage, TotalCount.ToString())
            };


            // Only the first non-empty value of SearchQuery, ArtistName, ArtistId and VenueId is
            // sent. With both ArtistName and VenueId set, for example, only "artist" appears. The
            // id-based lookups also add a start index of "0".
            if (!String.IsNullOrEmpty(SearchQuery))
            {
                queryParams.Add("q", SearchQuery);
            }
            else if (!String.IsNullOrEmpty(ArtistName))
            {

                queryParams.Add("artist", ArtistName);
            }
            else if (!String.IsNullOrEmpty(ArtistId))
            {
                queryParams.Add(PagingStartIndex, "0");
                queryParams.Add("creatorid", ArtistId);
            }
            else if (!String.IsNullOrEmpty(VenueId))
            {
                queryParams.Add(PagingStartIndex, "0");
                queryParams.Add("venueid", VenueId);
            }

            if (FilterByLocation)
            {
                // The filter's value is the ParamLocation name itself.
                queryParams.Add("filterby", ParamLocation);
            }

            if (StartDate != null)
            {
                // Dates are sent as a four-digit year, two-digit month and two-digit day joined by
                // hyphens; the time of day is dropped.
                queryParams.Add("startdate", StartDate.Value.ToString("yyyy-MM-dd"));
            }

            if (EndDate != null)
            {
                queryParams.Add("enddate", EndDate.Value.ToString("yyyy-MM-dd"));
            }

            return queryParams;
        }

        internal override ListResponse<Types.Gigs.Gig> HandleRawResponse(Response<Newtonsoft.Json.Linq.JObject> rawResponse)
        {
            return ListItemResponseHandler(rawResponse, ArrayNameItems, Types.Gigs.Gig.FromJToken);
        }
    }
}
