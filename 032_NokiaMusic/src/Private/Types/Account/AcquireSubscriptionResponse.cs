/*
 * Builds the reply to a subscription purchase from JSON. The payment hash, completion address,
 * providers and active features are read for every reply, and the "type" field then decides
 * whether the payment ids or a conflict kind are filled in. When the reply also carries a
 * "subscriptions" array, the general SubscriptionResponse parser runs on the same token. Its
 * device, credit, subscriptions and territory are then copied onto this object, so one reply can
 * describe both the purchase step and the resulting account state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using Nokia.Music.Commands;
using Nokia.Music.Private.Types.Account;
using Nokia.Music.Internal;
using Nokia.Music.Internal.Parsing;
using Nokia.Music.Private.Types.Config;
using Nokia.Music.Private.Types.Payments;

namespace Nokia.Music.Private.Types.Account
{
    public sealed class AcquireSubscriptionResponse : SubscriptionResponse
    {
        public string PaymentProductId { get; set; }

        public string TransactionId { get; set; }

        public SubscriptionConflictType ConflictType { get; set; }

        public int PreviousSubscriptionLength { get; set; }

        /// <summary>
        /// For a payment: the hash the payment start must carry, the providers that can take it
        /// and the address the provider returns to when done.
        /// </summary>
        public string Hash { get; set; }

        public List<PaymentProvider> PaymentProviders { get; set; }

        public Uri CompleteUrl { get; set; }

        /// <summary>
        /// The features the account has once the subscription is taken (a free trial starts at
        /// once); null when the reply does not say.
        /// </summary>
        public FeatureConfiguration ActiveFeatures { get; set; }

        internal static AcquireSubscriptionResponse FromDefaultJToken(JToken response, IMusicClientSettings settings)
        {
            var ret = new AcquireSubscriptionResponse();
            ret.Hash = response.Value<string>("hash");
            ret.CompleteUrl = ParseHelper.ParseUri(response.Value<string>("completeurl"));
            var providers = response["paymentproviders"] as JArray;
            // A missing or non-array "paymentproviders" gives an empty list rather than null, and
            // entries that the provider parser returns as null are dropped.
            ret.PaymentProviders = providers == null
                ? new List<PaymentProvider>()
                : providers.Select(PaymentProvider.FromJToken).Where(p => p != null).ToList();
            var features = response["activefeatures"];
            // ActiveFeatures stays null unless the token is a JSON object, so a null or scalar
            // value never reaches the feature parser.
            if (features != null && features.Type == JTokenType.Object)
            {
                ret.ActiveFeatures = FeatureConfiguration.FromJToken(features);
            }

            var type = response.Value<string>("type");

            // Any other type, or no type at all, leaves PaymentProductId and TransactionId null
            // and ConflictType at its default.
            switch (type)
            {
                case "paymentrequired":
                    ret.PaymentProductId = response.Value<string>("paymentproductid");
                    ret.TransactionId = response.Value<string>("transactionid");
                    break;
                case "conflict":
                    // An unrecognized conflict string falls back to None.
                    ret.ConflictType = ParseHelper.ParseEnumOrDefault(response.Value<string>("conflicttype"),
                                                               SubscriptionConflictType.None);
                    break;
            }

            if(response.Value<JArray>("subscriptions") != null)
            {
                var subscriptionResponse = SubscriptionResponse.FromJToken(response, settings);
            
                // When the parser returns null nothing is copied, and the subscription list stays
                // the empty one created by the base constructor.
                if(subscriptionResponse != null)
                {
                    ret.Device = subscriptionResponse.Device;
                    ret.Credit = subscriptionResponse.Credit;
                    ret.Subscriptions = subscriptionResponse.Subscriptions;
                    ret.SubscriptionTerritory = subscriptionResponse.SubscriptionTerritory;
                }
            }

            return ret;
        }
    }
}
