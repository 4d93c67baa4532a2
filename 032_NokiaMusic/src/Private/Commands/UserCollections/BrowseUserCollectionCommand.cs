/*
 * Reads a user's collection data from users/{UserId}/collection/ and turns it into a
 * BatchUploadInfo. The JSON is run through a PropertyListJsonProcessor in place of the base
 * command's processor. A 204 No Content reply is mapped to an empty BatchUploadInfo rather than an
 * error, and a 200 reply must pass the content-type check before it is parsed.
 */
namespace Nokia.Music.Private.Commands.UserCollections
{
    using System.Net;
    using System.Text;
    using Nokia.Music.Internal.Parsing;
    using Nokia.Music.Private.Internal;
    using Nokia.Music.Private.Types.UserCollection;
    using Newtonsoft.Json.Linq;

    internal sealed class BrowseUserCollectionCommand : Nokia.Music.Commands.JsonMusicClientCommand<Response<BatchUploadInfo>>
    {
        internal override IJsonProcessor JsonProcessor
        {
            // A new processor instance is created on every read of the property.
            get
            {
                return new PropertyListJsonProcessor();
            }
        }

        internal override string ContentType
        {
            get { return "application/vnd.nokia.ent.usercollection+json"; }
        }

        internal override void AppendUriPath(StringBuilder uri)
        {
            uri.AppendFormat("users/{0}/collection/", this.UserId);
        }

        internal override Response<BatchUploadInfo> HandleRawResponse(Response<Newtonsoft.Json.Linq.JObject> rawResponse)
        {
            if (rawResponse.Succeeded)
            {
                if (rawResponse.StatusCode.HasValue)
                {
                    switch (rawResponse.StatusCode.Value)
                    {
                        case HttpStatusCode.OK:
                            if (this.IsValidContentType(rawResponse))
                            {
                                var result = BatchUploadInfo.FromJToken(rawResponse.Result);

                                return new Response<BatchUploadInfo>(rawResponse.StatusCode, result, this.RequestId);
                            }
                            break;
                        // No content-type check here, unlike the 200 case, because a 204 reply has
                        // no body to check.
                        case HttpStatusCode.NoContent:
                            // user has no usercollection item data yet
                            return new Response<BatchUploadInfo>(rawResponse.StatusCode, new BatchUploadInfo(), this.RequestId);
                    }
                }
            }

            return this.ItemErrorResponseHandler(rawResponse);
        }
    }
}
