using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;
using Newtonsoft.Json.Linq;
using Nokia.Music.Commands;
using Nokia.Music.Private.Types.Relationships;

namespace Nokia.Music.Private.Commands.Relationships
{
    /// <summary>
    /// Reads the user's genre relationships (GET) or replaces them with Relationships (PUT).
    /// </summary>
    internal sealed class GenreRelationshipsCommand : JsonMusicClientCommand<Response<List<GenreRelationship>>>
    {
        public IEnumerable<GenreRelationship> Relationships { get; set; }

        internal override HttpMethod HttpMethod
        {
            get { return this.Relationships == null ? HttpMethod.Get : HttpMethod.Put; }
        }

        internal override string ContentType
        {
            get { return this.Relationships == null ? null : ContentTypeJson; }
        }

        internal override bool RequiresCountryCode
        {
            get { return false; }
        }

        internal override void AppendUriPath(StringBuilder uri)
        {
            uri.Append(UserPath.Resolve("users/{user}/relationships/genres/", this.UserId));
        }

        internal override string BuildRequestBody()
        {
            if (this.Relationships == null)
            {
                return null;
            }

            return new JObject { { ArrayNameResults, new JArray(this.Relationships.Where(r => r != null).Select(r => r.ToJToken())) } }.ToString(Newtonsoft.Json.Formatting.None);
        }

        internal override Response<List<GenreRelationship>> HandleRawResponse(Response<JObject> rawResponse)
        {
            // An update answers 204 with no body: the list sent is then the user's list.
            if (this.Relationships != null && rawResponse.Succeeded && rawResponse.StatusCode.HasValue && IsSuccessStatus(rawResponse.StatusCode.Value) && rawResponse.Result == null)
            {
                return new Response<List<GenreRelationship>>(rawResponse.StatusCode, this.Relationships.ToList(), this.RequestId);
            }

            return this.ItemResponseHandler(rawResponse, (token, settings) =>
            {
                var items = token[ArrayNameResults] as JArray;
                return items == null ? new List<GenreRelationship>() : items.Select(GenreRelationship.FromJToken).Where(r => r != null).ToList();
            });
        }
    }
}
