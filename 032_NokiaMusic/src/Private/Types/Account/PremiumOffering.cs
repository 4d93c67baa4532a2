/*
 * Builds one purchasable premium offering from a JSON token and compares two offerings field by
 * field. FromJToken fills every property and uses defaults when a section is absent. It hands the
 * nested "features" object to FeatureConfiguration. HasChangedRelativeTo checks those same
 * properties and delegates the features to FeatureConfiguration's own comparison.
 */
using System;
using System.Diagnostics;
using Newtonsoft.Json.Linq;
using Nokia.Music.Internal.Parsing;
using Nokia.Music.Private.Types.Config;

namespace Nokia.Music.Private.Types.Account
{
    [DebuggerDisplay("{Type} {Id}")]
    public sealed class PremiumOffering
    {
        public bool FreeTrial { get; set; }

        public SubscriptionType Type { get; set; }

        public string Id { get; set; }

        public FeatureConfiguration Features { get; set; }

        public int MembershipDays { get; set; }

        public string PriceCurrency { get; set; }

        public double PriceValue { get; set; }

        public bool Repeats { get; set; }

        public static PremiumOffering FromJToken(JToken jtoken)
        {
            PremiumOffering offering = new PremiumOffering
            {
                Features = FeatureConfiguration.FromJToken(jtoken.SelectToken("features")),
                Id = jtoken.Value<string>("id")
            };

            // An unrecognised or missing "type" string becomes SubscriptionType.Unknown instead of
            // failing.
            SubscriptionType offeringType = ParseHelper.ParseEnumOrDefault<SubscriptionType>(jtoken.Value<string>("type"), SubscriptionType.Unknown);
            offering.Type = offeringType;
            offering.FreeTrial = jtoken.Value<bool>("freetrial");

            var priceToken = jtoken.SelectToken("price");

            // Without a "price" object the offering reads as price 0 with a null currency.
            offering.PriceValue = priceToken != null ? priceToken.Value<double>("value") : 0;
            offering.PriceCurrency = priceToken != null ? priceToken.Value<string>("valueunit") : null;

            // Stays 0 when the duration or membership is absent, or when anything in the block
            // below throws, because the empty catch swallows every exception.
            offering.MembershipDays = 0;
            try
            {
                var durationToken = jtoken.SelectToken("duration");
                offering.Repeats = durationToken != null ? durationToken.Value<bool>("repeats") : false;
                // If durationToken is null this call throws, and the catch leaves MembershipDays
                // at 0.
                string membership = durationToken.Value<string>("membership");
                if (!string.IsNullOrEmpty(membership))
                {
                    DateTime now = DateTime.UtcNow;
                    // The membership string is applied to the current time through the Add
                    // extension, and the resulting span is measured from that same instant.
                    TimeSpan diff = now.Add(membership) - now;
                    // Partial days round up: a 36-hour span gives 1.5 days and is stored as 2.
                    offering.MembershipDays = (int)Math.Ceiling(diff.TotalDays);
                }
            }
            catch (Exception)
            {
            }

            return offering;
        }

        public bool HasChangedRelativeTo(PremiumOffering offering)
        {
            // A missing counterpart always counts as a change.
            if (offering == null)
            {
                return true;
            }

            // PriceValue is compared with exact double equality, so any difference in the parsed
            // number reports a change.
            return HasFeaturesChangedRelativeTo(offering.Features) ||
                this.Id != offering.Id ||
                this.Type != offering.Type ||
                this.FreeTrial != offering.FreeTrial ||
                this.Repeats != offering.Repeats ||
                this.MembershipDays != offering.MembershipDays ||
                this.PriceValue != offering.PriceValue ||
                this.PriceCurrency != offering.PriceCurrency;
        }

        private bool HasFeaturesChangedRelativeTo(FeatureConfiguration offeringFeatures)
        {

            // Two null feature sets count as unchanged, and a null here against a non-null one
            // counts as changed. Otherwise FeatureConfiguration decides, and it returns true when
            // the other side is null.
            if (this.Features == null)
            {
                return offeringFeatures != null;
            }
            else
            {
                return this.Features.HasChangedRelativeTo(offeringFeatures);
            }
        }
    }
}
