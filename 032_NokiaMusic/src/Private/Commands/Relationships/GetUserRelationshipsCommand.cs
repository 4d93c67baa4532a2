using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using Nokia.Music.Commands;
using Nokia.Music.Internal;
using Nokia.Music.Private.Types;
using Nokia.Music.Private.Types.Relationships;

namespace Nokia.Music.Private.Commands.Relationships
{
    internal class GetUserRelationshipsCommand : JsonMusicClientCommand<ListResponse<Relationship>>
    {
        public List<RelationshipTypes> FilterRelationships { get; set; }

        /// <summary>
        /// This endpoint supports two Url patterns
        /// if FilterRelationships is not set / list.Count == 0
        /// then /users/{user-id}/relationships
        /// if one FilterRelationship is specified then
        /// /users/{user-id}/relationships/{relationship-types}
        /// if there is more than one relationship in the list, you need to specify the parameters on the QueryString.
        /// </summary>
        internal override void AppendUriPath(StringBuilder uri)
        {
            // With exactly one filter the type goes in the path; zero or several filters use the
            // bare path, and several are sent as query parameters instead.
            if (FilterRelationships != null && FilterRelationships.Count == 1)
            {
                uri.AppendFormat("users/{0}/relationships/{1}/", UserId, FilterRelationships[0].ToString().ToLowerInvariant());
            }
            else
            {
                uri.AppendFormat("users/{0}/relationships/", UserId);
            }
        }

        internal override List<KeyValuePair<string, string>> BuildQueryStringParams()
        {
            var queryParams = new List<KeyValuePair<string, string>>();

            // Only more than one filter becomes "relationtype" parameters, one per entry, so a
            // single filter is never repeated in both path and query.
            if (FilterRelationships != null && FilterRelationships.Count > 1)
            {
                queryParams = FilterRelationships
                    .Select(x => new KeyValuePair<string, string>("relationtype", System.Enum.GetName(typeof(RelationshipTypes), x).ToLowerInvariant())).ToList();
            }

            // The entity type is always sent, whatever the filter count.
            queryParams.Add(new KeyValuePair<string, string>("entitytype", "musicartist"));

            queryParams.AddRange(GetPagingParams());

            return queryParams;
        }

        internal override ListResponse<Relationship> HandleRawResponse(Response<Newtonsoft.Json.Linq.JObject> rawResponse)
        {
            return ListItemResponseHandlerWithFake404(rawResponse, ArrayNameItems, Relationship.FromJToken);
        }

        /// <summary>
        /// The API returns a 404 when there are no relationships for the user (when no "relationshiptype" filter is applied).
        /// Checks for this and fakes success as per v1
        /// </summary>
        private ListResponse<T> ListItemResponseHandlerWithFake404<T>(Response<Newtonsoft.Json.Linq.JObject> rawResult, string itemsName, JTokenConversionDelegate<T> converter)
        {
            // A 404 with the expected content type is treated as an empty list rather than an
            // error; a 404 with any other content type falls through to the normal handler.
            if (rawResult.Succeeded && rawResult.StatusCode == HttpStatusCode.NotFound && IsValidContentType(rawResult))
            {
                DebugLogger.Instance.WriteVerboseInfo("404 from service for no content found.");
                // Total, start and count are all zero so callers see an empty page that still
                // carries the NotFound status.
                return new ListResponse<T>(HttpStatusCode.NotFound, new List<T>(), 0, 0, 0, RequestId);
            }

            return base.ListItemResponseHandler(rawResult, itemsName, converter);
        }
    }
}
