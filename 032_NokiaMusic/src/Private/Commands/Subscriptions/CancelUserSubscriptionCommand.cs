/*
 * Cancels one of a user's subscriptions with a DELETE to
 * users/{UserId}/subscriptions/{SubscriptionId}/, throwing ArgumentException before the request if
 * either id is empty.
 */
namespace Nokia.Music.Private.Commands.Subscriptions
{
    using System;
    using System.Net;
    using System.Net.Http;

    internal class CancelUserSubscriptionCommand : Nokia.Music.Commands.RawMusicClientCommand<Response<string>>
    {
        public string SubscriptionId { get; set; }

        internal override HttpMethod HttpMethod
        {
            get { return HttpMethod.Delete; }
        }

        internal override void AppendUriPath(System.Text.StringBuilder uri)
        {
            if (string.IsNullOrEmpty(this.UserId))
            {
                throw new ArgumentException("UserId must be set.");
            }

            if (string.IsNullOrEmpty(this.SubscriptionId))
            {
                throw new ArgumentException("SubscriptionId must be set.");
            }

            uri.AppendFormat("users/{0}/subscriptions/{1}/", this.UserId, this.SubscriptionId);
        }

        internal override Response<string> HandleRawResponse(Response<string> rawResponse)
        {
            // Success needs all three: a succeeded call, exactly 204 No Content, and a non-null
            // body string, which is passed back unchanged; anything else, even another 2xx code,
            // goes to the shared error handler.
            if (rawResponse.Succeeded && rawResponse.StatusCode == HttpStatusCode.NoContent && rawResponse.Result != null)
            {
                // Return a successful response
                return new Response<string>(rawResponse.StatusCode, rawResponse.Result, this.RequestId);
            }

            return this.ItemErrorResponseHandler(rawResponse);
        }
    }
}
