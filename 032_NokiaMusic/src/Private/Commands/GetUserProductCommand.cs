/*
 * Fetches one product owned by the current user, addressed by UserId and product Id, using a
 * product-specific content type. Both ids must be non-empty, and the reply is converted as a
 * single UserProduct.
 */
using Newtonsoft.Json.Linq;
using Nokia.Music.Commands;
using Nokia.Music.Private.Types;
using Nokia.Music.Types;
using System;
using System.Text;

namespace Nokia.Music.Private.Commands
{
    internal sealed class GetUserProductCommand : JsonMusicClientCommand<Response<UserProduct>>
    {
        public string Id { get; set; }
        /// <summary>
        /// This command uses its own vendor media type rather than the ContentTypeJson used by the
        /// gamification commands.
        /// </summary>
        internal override string ContentType { get { return "application/vnd.nokia.ent.product+json"; } }
        internal override void AppendUriPath(StringBuilder uri)
        {
            if (string.IsNullOrEmpty(UserId))
            {
                // ArgumentNullException is thrown for an empty string as well as for null.
                throw new ArgumentNullException("UserId");
            }
            if (string.IsNullOrEmpty(Id))
            {
                throw new ArgumentNullException("Id");
            }
            // The path ends with a slash; UserId "u1" and Id "p9" give users/u1/products/p9/.
            uri.AppendFormat("users/{0}/products/{1}/", UserId, Id);
        }
        internal override Response<UserProduct> HandleRawResponse(Response<JObject> rawResponse)
        {
            return this.ItemResponseHandler(rawResponse, UserProduct.FromJToken);
        }
    }
}
