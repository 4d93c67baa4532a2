/*
 * Turns one subscription object from the account JSON into a Subscription. Plain fields are read
 * directly, and the enums fall back to Unknown or None when their string is missing or
 * unrecognized. The nested duration, validity, status detail, price, credit value and features are
 * each checked for presence first, so a sparse entry still yields an object with defaults. The
 * settings parameter is not read.
 */
using System;

using Newtonsoft.Json.Linq;
using Nokia.Music.Commands;
using Nokia.Music.Internal;
using Nokia.Music.Internal.Parsing;
using Nokia.Music.Types;
using Nokia.Music.Private.Types.Config;

namespace Nokia.Music.Private.Types.Account
{
    public class Subscription
    {
        public string Id { get; set; }

        public SubscriptionType Type { get; set; }

        public SubscriptionStatus Status { get; set; }

        public string Domain { get; set; }

        public bool FreeTrial { get; set; }

        public bool Repeats { get; set; }

        public string Territory { get; set; }

        public SubscriptionValidity Validity { get; set; }

        public SubscriptionPaymentFailure SubscriptionPaymentFailure { get; set; }

        public FeatureConfiguration Features { get; set; }

        public double PriceValue { get; set; }

        public string PriceCurrency { get; set; }

        public float CreditValue { get; set; }

        /// <summary>
        /// The offering package the subscription was bought as, and who takes its payments.
        /// </summary>
        public string PackageId { get; set; }

        public string PaymentsProcessor { get; set; }

        public static Subscription FromJToken(JToken token, IMusicClientSettings settings = null)
        {
            var subscription = new Subscription
                                {
                                    Id = token.Value<string>("id"),
                                    Type = ParseHelper.ParseEnumOrDefault(token.Value<string>("type"), SubscriptionType.Unknown),
                                    Territory = token.Value<string>("territory"),
                                    Status =
                                        ParseHelper.ParseEnumOrDefault(token.Value<string>("status"), SubscriptionStatus.None),
                                    Domain = token.Value<string>("domain"),
                                    FreeTrial = token.Value<bool>("freetrial"),
                                    PackageId = token.Value<string>("packageid"),
                                    PaymentsProcessor = token.Value<string>("paymentsprocessor")
                                };
            var durationRootToken = token.SelectToken("duration");
            // Without a "duration" object, the subscription does not repeat.
            subscription.Repeats = durationRootToken != null && durationRootToken.Value<bool>("repeats");

            // A missing validity gives an empty SubscriptionValidity with default dates rather
            // than null.
            subscription.Validity = token["validity"] == null ? new SubscriptionValidity() : SubscriptionValidity.FromJToken(token["validity"]);
            // A missing "statusdetail" and an unrecognized one both become None.
            subscription.SubscriptionPaymentFailure =
                token["statusdetail"] == null ? SubscriptionPaymentFailure.None : ParseHelper.ParseEnumOrDefault(token.Value<string>("statusdetail"),
                                                 SubscriptionPaymentFailure.None);

            var priceRootToken = token.SelectToken("price");
            // Without a "price" object, the price is 0 and the currency is null.
            subscription.PriceValue = priceRootToken != null ? priceRootToken.Value<double>("value") : 0;
            subscription.PriceCurrency = priceRootToken != null ? priceRootToken.Value<string>("valueunit") : null;

            // The credit amount sits one level down, at "value" inside a "value" object. When that
            // object is missing, the amount is 0.
            var creditRootToken = token.SelectToken("value");
            subscription.CreditValue = creditRootToken != null ? creditRootToken.Value<float>("value") : 0;

            var featuresRootToken = token.SelectToken("features");
            // Features stays null when the entry carries no features.
            if (featuresRootToken != null)
            {
                subscription.Features = FeatureConfiguration.FromJToken(featuresRootToken);
            }

            return subscription;
        }
    }
}
