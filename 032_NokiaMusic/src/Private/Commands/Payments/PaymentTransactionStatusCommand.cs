using System;
using System.Text;
using Newtonsoft.Json.Linq;
using Nokia.Music.Commands;
using Nokia.Music.Internal.Parsing;
using Nokia.Music.Private.Types.Payments;

namespace Nokia.Music.Private.Commands.Payments
{
    /// <summary>
    /// Reads the state of a payment transaction started with StartPaymentCommand.
    /// </summary>
    internal sealed class PaymentTransactionStatusCommand : JsonMusicClientCommand<Response<TransactionStatus>>
    {
        public string TransactionId { get; set; }

        internal override bool RequiresCountryCode
        {
            get { return false; }
        }

        internal override void AppendUriPath(StringBuilder uri)
        {
            if (string.IsNullOrEmpty(this.TransactionId))
            {
                throw new ArgumentException("TransactionId must be set.");
            }

            uri.Append(UserPath.Resolve("users/{user}/payments/", this.UserId));
            uri.Append(Uri.EscapeDataString(this.TransactionId));
            uri.Append("/");
        }

        internal override Response<TransactionStatus> HandleRawResponse(Response<JObject> rawResponse)
        {
            return this.ItemResponseHandler(rawResponse, (token, settings) => ParseHelper.ParseEnumOrDefault(token.Value<string>("status"), TransactionStatus.Unknown));
        }
    }
}
