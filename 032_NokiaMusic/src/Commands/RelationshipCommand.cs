using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Text;
using Newtonsoft.Json.Linq;
using Nokia.Music.Private.Types.Relationships;

namespace Nokia.Music.Commands
{
    /// <summary>
    /// Reads, adds or removes one relationship of the signed-in user with an artist, named by id
    /// (in the path) or by name (in the query).
    /// </summary>
    internal abstract class RelationshipCommand<TResult> : JsonMusicClientCommand<TResult> where TResult : Response
    {
        public RelationshipTypes RelationshipType { get; set; }

        public string EntityId { get; set; }

        public string ArtistName { get; set; }

        internal override bool RequiresCountryCode
        {
            get { return false; }
        }

        internal override void AppendUriPath(StringBuilder uri)
        {
            if (string.IsNullOrEmpty(this.EntityId) && string.IsNullOrEmpty(this.ArtistName))
            {
                throw new ArgumentNullException("EntityId", "An artist id or name must be supplied");
            }

            uri.Append(UserPath.Resolve("users/{user}/relationships/", this.UserId));
            uri.Append(this.RelationshipType.ToString().ToLowerInvariant());
            uri.Append("/");
            if (!string.IsNullOrEmpty(this.EntityId))
            {
                uri.Append(Uri.EscapeDataString(this.EntityId));
                uri.Append("/");
            }
        }

        internal override List<KeyValuePair<string, string>> BuildQueryStringParams()
        {
            if (string.IsNullOrEmpty(this.EntityId))
            {
                return new List<KeyValuePair<string, string>> { new KeyValuePair<string, string>("name", this.ArtistName) };
            }

            return null;
        }

        /// <summary>
        /// {"relationship": {...}, "isartistincatalogue": true}
        /// </summary>
        internal static RelationshipResponse ParseRelationshipResponse(JToken token, Nokia.Music.Internal.IMusicClientSettings settings)
        {
            var relationship = token["relationship"];
            return new RelationshipResponse
            {
                Relationship = relationship == null || relationship.Type != JTokenType.Object ? null : Relationship.FromJToken(relationship, settings),
                IsArtistInCatalogue = token.Value<bool?>("isartistincatalogue") ?? false
            };
        }
    }

    /// <summary>
    /// Reads or adds the relationship; adding is a POST that answers with the relationship made.
    /// </summary>
    internal sealed class UserRelationshipCommand : RelationshipCommand<Response<RelationshipResponse>>
    {
        public bool Add { get; set; }

        internal override HttpMethod HttpMethod
        {
            get { return this.Add ? HttpMethod.Post : HttpMethod.Get; }
        }

        internal override string BuildRequestBody()
        {
            return this.Add ? new JObject { { "type", this.RelationshipType.ToString().ToLowerInvariant() } }.ToString(Newtonsoft.Json.Formatting.None) : null;
        }

        internal override Response<RelationshipResponse> HandleRawResponse(Response<JObject> rawResponse)
        {
            return this.ItemResponseHandler(rawResponse, ParseRelationshipResponse);
        }
    }

    /// <summary>
    /// Asks whether the relationship exists: 200 yes, 404 no, 404 with error "entitynotfound" when
    /// the artist is not known at all.
    /// </summary>
    internal sealed class CheckRelationshipCommand : RelationshipCommand<Response<RelationshipStatus>>
    {
        internal override Response<RelationshipStatus> HandleRawResponse(Response<JObject> rawResponse)
        {
            if (rawResponse.Succeeded && rawResponse.StatusCode.HasValue)
            {
                switch (rawResponse.StatusCode.Value)
                {
                    case HttpStatusCode.OK:
                        return new Response<RelationshipStatus>(rawResponse.StatusCode, RelationshipStatus.UserRelationshipExists, this.RequestId);
                    case HttpStatusCode.NotFound:
                        var entityMissing = rawResponse.Result != null && rawResponse.Result.Value<string>("error") == "entitynotfound";
                        return new Response<RelationshipStatus>(rawResponse.StatusCode, entityMissing ? RelationshipStatus.EntityNotFound : RelationshipStatus.NoRelationship, this.RequestId);
                }
            }

            return this.ItemErrorResponseHandler(rawResponse);
        }
    }

    /// <summary>
    /// Removes the relationship; the service answers 204.
    /// </summary>
    internal sealed class DeleteRelationshipCommand : RelationshipCommand<Response<bool>>
    {
        internal override HttpMethod HttpMethod
        {
            get { return HttpMethod.Delete; }
        }

        internal override Response<bool> HandleRawResponse(Response<JObject> rawResponse)
        {
            if (rawResponse.Succeeded && rawResponse.StatusCode.HasValue && IsSuccessStatus(rawResponse.StatusCode.Value))
            {
                return new Response<bool>(rawResponse.StatusCode, true, this.RequestId);
            }

            return this.ItemErrorResponseHandler(rawResponse);
        }
    }
}
