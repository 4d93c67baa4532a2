/*
 * Polls a user's payment transaction with a HEAD request to
 * users/{UserId}/transactions/{TransactionId}. It throws ArgumentException first if either id is
 * empty, and it turns the status code alone into a boolean result.
 */
namespace Nokia.Music.Private.Commands.Subscriptions
{
    using System;
    using System.Net;
    using System.Net.Http;

    internal sealed class GetTransactionStatusCommand : Nokia.Music.Commands.RawMusicClientCommand<Response<bool>>
    {
        public string TransactionId { get; set; }

        /// <summary>
        /// Gets the method this uri content should be posted with.
        /// </summary>
        internal override HttpMethod HttpMethod { get { return HttpMethod.Head; } }

        internal override void AppendUriPath(System.Text.StringBuilder uri)
        {
            if (string.IsNullOrEmpty(this.UserId))
            {
                throw new ArgumentException("UserId must be set.");
            }

            if (string.IsNullOrEmpty(this.TransactionId))
            {
                throw new ArgumentException("TransactionId must be set.");
            }

            uri.AppendFormat("users/{0}/transactions/{1}", this.UserId, this.TransactionId);
        }

        internal override Response<bool> HandleRawResponse(Response<string> rawResponse)
        {
            if (rawResponse.Succeeded && rawResponse.StatusCode.HasValue)
            {
                // Only the status matters, since a HEAD reply has no body: 200 OK gives true and
                // 202 Accepted gives false, while any other code or a failed call goes to the
                // shared error handler.
                switch (rawResponse.StatusCode.Value)
                {
                    case HttpStatusCode.OK:
                        return new Response<bool>(rawResponse.StatusCode, true, this.RequestId);
                    case HttpStatusCode.Accepted:
                        return new Response<bool>(rawResponse.StatusCode, false, this.RequestId);
                }
            }

            return this.ItemErrorResponseHandler(rawResponse);
        }
    }
}
