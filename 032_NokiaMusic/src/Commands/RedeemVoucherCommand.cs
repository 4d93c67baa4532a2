using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;
using Newtonsoft.Json.Linq;
using Nokia.Music.Internal.Parsing;
using Nokia.Music.Private.Types.Account;
using Nokia.Music.Private.Types.Acquire;

namespace Nokia.Music.Commands
{
    /// <summary>
    /// Redeems a voucher code for a subscription. A voucher the service turns down comes back as
    /// a 4xx answer naming why ({"error": "voucherexpired"}), which is a result, not a failure.
    /// </summary>
    internal sealed class RedeemVoucherCommand : JsonMusicClientCommand<Response<RedeemVoucherResponse>>
    {
        public IEnumerable<SubscriptionType> VoucherTypes { get; set; }

        public string VoucherCode { get; set; }

        internal override HttpMethod HttpMethod
        {
            get { return HttpMethod.Post; }
        }

        internal override string ContentType
        {
            get { return ContentTypeJson; }
        }

        internal override bool RequiresCountryCode
        {
            get { return false; }
        }

        internal override void AppendUriPath(StringBuilder uri)
        {
            uri.Append(UserPath.Resolve("users/{user}/vouchers/", this.UserId));
        }

        internal override string BuildRequestBody()
        {
            if (string.IsNullOrWhiteSpace(this.VoucherCode))
            {
                throw new ArgumentNullException("VoucherCode", "A voucher code must be supplied");
            }

            var body = new JObject { { "type", "voucher" }, { "code", this.VoucherCode.Trim() } };
            if (this.VoucherTypes != null)
            {
                body.Add("subscriptiontypes", new JArray(this.VoucherTypes.Select(t => t.ToString().ToLowerInvariant())));
            }

            return body.ToString(Newtonsoft.Json.Formatting.None);
        }

        internal override Response<RedeemVoucherResponse> HandleRawResponse(Response<JObject> rawResponse)
        {
            if (rawResponse.Succeeded && rawResponse.StatusCode.HasValue && rawResponse.Result != null)
            {
                var status = (int)rawResponse.StatusCode.Value;
                if (status >= 200 && status < 300)
                {
                    var subscription = rawResponse.Result["subscription"];
                    return new Response<RedeemVoucherResponse>(rawResponse.StatusCode, new RedeemVoucherResponse { Subscription = subscription == null ? null : Subscription.FromJToken(subscription, this.ClientSettings) }, this.RequestId);
                }

                var error = rawResponse.Result.Value<string>("error");
                if (status >= 400 && status < 500 && error != null)
                {
                    var reason = ParseHelper.ParseEnumOrDefault(error, RedeemVoucherError.InvalidVoucher);
                    return new Response<RedeemVoucherResponse>(rawResponse.StatusCode, new RedeemVoucherResponse { ErrorStatus = reason }, this.RequestId);
                }
            }

            return this.ItemErrorResponseHandler(rawResponse);
        }
    }
}
