/*
 * Holds the list of premium offerings parsed from a response slot and answers lookups and change
 * checks over it. FromJToken records the slot's error and, only when there is none, parses each
 * item with PremiumOffering.FromJToken. HasChangedRelativeTo compares two lists first by count and
 * then by matching Ids. The lookup methods pick an offering by subscription type and free-trial
 * flag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using Nokia.Music.Internal.Parsing;
using Nokia.Music.Private.Types.Config;

namespace Nokia.Music.Private.Types.Account
{
    public sealed class PremiumOfferings
    {
        public PremiumOfferings()
        {
            // Starts empty so Offerings is never null, even when the slot holds an error or no
            // items.
            this.Offerings = new List<PremiumOffering>();
        }

        public string ErrorMessage { get; set; }

        public bool HasError { get; set; }

        public List<PremiumOffering> Offerings { get; set; }

        public static PremiumOfferings FromJToken(JToken slot)
        {
            PremiumOfferings offerings = new PremiumOfferings();

            offerings.ErrorMessage = slot.Value<string>("error");
            // Any non-empty "error" string marks the slot as failed and leaves Offerings empty.
            offerings.HasError = !string.IsNullOrEmpty(offerings.ErrorMessage);

            if (offerings.HasError == false)
            {
                JArray offeringsArray = slot.Value<JArray>("items");
                if (offeringsArray != null && offeringsArray.HasValues)
                {
                    offerings.Offerings.AddRange(offeringsArray.Select(x => PremiumOffering.FromJToken(x)));
                }
            }

            return offerings;
        }

        public bool HasChangedRelativeTo(PremiumOfferings clientOfferings)
        {
            if (clientOfferings == null)
            {
                return true;
            }

            // check if there is number of supported client offerings mismatch.
            if (object.Equals(Offerings.Count, clientOfferings.Offerings.Count) == false)
            {
                return true;
            }

            // check to see if any of the published offerings has changed
            return (from c in from offering in this.Offerings
                                            select new
                                            {
                                                // Each own offering is paired with the first client
                                                // offering that shares its Id; a missing partner or
                                                // any field difference reports a change.
                                                offering,
                                                matchingOffering = clientOfferings.Offerings.FirstOrDefault(x => x.Id == offering.Id)
                                            }
                    where (c.matchingOffering == null || c.offering.HasChangedRelativeTo(c.matchingOffering))
                    select c.offering).Any();
        }

        /// <summary>
        /// Returns the first offering with this type and trial flag, looking for the paid version
        /// unless freeTrial is set; returns null when none matches.
        /// </summary>
        public PremiumOffering GetPremiumOfferingOfType(SubscriptionType subscriptionType, bool freeTrial = false)
        {
            return this.Offerings.FirstOrDefault(
                x => x.Type == subscriptionType && x.FreeTrial == freeTrial);
        }

        public PremiumOffering GetAnyPremiumOfferingOfType(SubscriptionType subscriptionType)
        {
            // Prefers a paid offering of the type and falls back to a free-trial one, so null
            // means the type is not offered at all.
            return
                this.Offerings.FirstOrDefault(
                    x => x.Type == subscriptionType && x.FreeTrial == false)
                ??
                this.Offerings.FirstOrDefault(
                    x => x.Type == subscriptionType && x.FreeTrial == true);
        }
    }
}
