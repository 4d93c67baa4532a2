using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Net.Http;
using Nokia.Music.Internal;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Nokia.Music.Private.Types;
using Nokia.Music.Commands;
using Nokia.Music.Types;

namespace Nokia.Music.Private.Commands.UserCollections
{
	/// <summary>
	/// Command to update the user's collection
	/// </summary>
	internal sealed class UpdateUserCollectionCommand : JsonMusicClientCommand<Response>
	{
	    /// <summary>
		/// Command name
		/// </summary>
		private const string CommandName = "UpdateUserCollectionCommand";

        /// <summary>
        /// Gets or sets a value indicating whether this is final batch.
        /// </summary>
        public bool FinalBatch { get; set; }

        /// <summary>
        /// Gets or sets the songs.
        /// </summary>
        /// <value>
        /// The songs.
        /// </value>
        public IEnumerable<Product> Songs { get; set; }

        /// <summary>
        /// Gets or sets the type of the client.
        /// </summary>
        /// <value>
        /// The type of the client.
        /// </value>
        public ClientType ClientType { get; set; }

        /// <summary>
        /// Gets the HTTP method for the command
        /// </summary>
        internal override HttpMethod HttpMethod
        {
            // The collection is sent with PUT.
            get { return HttpMethod.Put; }
        }

        /// <summary>
        /// Gets the content type of the request.
        /// </summary>
        /// <value>
        /// The type of the content.
        /// </value>
	    internal override string ContentType
	    {
	        get
	        {
	            // The service expects this vendor media type for raw collection data rather than
	            // plain JSON.
	            return "application/vnd.nokia.ent.rawmediadata+json;charset=utf-8";
	        }
	    }

        /// <summary>
        ///     Appends the URI path to the command's URI
        /// </summary>
        /// <param name="uri">Existing URI path</param>
        internal override void AppendUriPath(StringBuilder uri)
        {
            // The user id forms part of the path, so the request cannot be addressed without it.
            if (string.IsNullOrEmpty (UserId))
            {
                throw new ArgumentNullException(string.Format("{0}::UserId has not been assigned prior to execution", CommandName));
            }

            // The trailing slash is part of the path that later segments or the query are appended
            // to.
            uri.AppendFormat(@"users/{0}/collection/", UserId);
        }

        /// <summary>
        /// Builds the request body.
        /// </summary>
        /// <returns>The request body</returns>
        internal override string BuildRequestBody()
        {
            // An empty or null song list is rejected before any JSON is built, so a batch always
            // carries at least one input song.
            if (Songs == null || !Songs.Any())
            {
                throw new ArgumentNullException("Songs", "A song list must be supplied");
            }
            
            // The finalbatch flag is sent as the string "true" or "false", not a JSON boolean,
            // because bool.ToString gives "True" and is lowered here.
            JObject json = new JObject(
                    new JProperty("type", "rawmediadata"),
                    new JProperty("finalbatch", FinalBatch.ToString().ToLower()),
                    new JProperty("clienttype", ClientType.ToString()),
                    this.BuildSongList());
            
            return json.ToString(Formatting.None);
        }

        #region 'HandleRawResponse' Overrides

        /// <summary>
        /// Handles the raw response from the service
        /// </summary>
        /// <param name="rawResponse"> The raw response.</param>
        /// <returns> A Response object </returns>
        internal override Response HandleRawResponse(Response<JObject> rawResponse)
	    {
	        // Only 202 Accepted counts as success; any other status, even a successful 200, goes
	        // to the error handler.
	        if (rawResponse.Succeeded)
	        {
	            if (rawResponse.StatusCode.HasValue)
	            {
	                if (rawResponse.StatusCode == System.Net.HttpStatusCode.Accepted)
	                {
	                    return new Response(rawResponse.StatusCode, this.RequestId);
	                }
	            }
            }

	        return this.ErrorResponseHandler (rawResponse);
	    }

        /// <summary>
        /// Builds the song list.
        /// </summary>
        private JProperty BuildSongList()
        {
            // A song is sent only if it has at least one genre and one performer; the first of
            // each is used. Songs lacking either are dropped silently, so the batch may hold fewer
            // items than Songs.
            return new JProperty(ArrayNameItems,
                        new JArray(
                            Songs.Select(s => new { s, firstOrDefault = s.Genres.FirstOrDefault() })
                                .Where(c => c.firstOrDefault != null)
                                .Select(c => new { c, orDefault = c.s.Performers.FirstOrDefault() })
                                .Where(c => c.orDefault != null)
                                .Select(c => new JObject(
                                                        new JProperty("performer", c.orDefault.Name),
                                                        new JProperty("takenfrom", c.c.s.TakenFrom.Name),
                                                        new JProperty("name", c.c.s.Name),
                                                        new JProperty("playcount", c.c.s.PlayCount),
                                                        new JProperty(ParamGenre, c.c.firstOrDefault.Name)))));
        }
        

        #endregion
    }
}
