/*
 * View model for the unlimited plan. It inherits the purchase and free-trial flows, with the same
 * constructor dependencies, and adds lookups for the RadioPlusUnlimited tier.
 */
using System.Linq;
using GarvaTo.Features;
using Nokia.Music.Private.Types.Account;
using GarvaTo.Features.Account;
using GarvaTo.Features.Account.Subscriptions;
using GarvaTo.Features.ClientSpecific;
using GarvaTo.Features.Environment;

namespace GarvaTo.ViewModels.Payments
{
    public class UnlimitedSubscriptionViewModel : SubscriptionBaseViewModel
    {
        public UnlimitedSubscriptionViewModel(ISubscriptionPurchaseModel subscriptionPurchaseModel,
                                              IClientDetails clientDetails,
                                              IUserConfig userConfig,
                                              ISubscriptionFreeTrial subscriptionFreeTrial,
                                              ISubscriptions subscriptions,
                                              IAccount account,
                                              IClientSettings clientSettings)
            : base(subscriptionPurchaseModel, clientDetails, userConfig, subscriptionFreeTrial, subscriptions, account,
                   clientSettings)
        {

        }

        public Offering PremiumTier
        {
            get
            {
                // Null when no paid offering has the RadioPlusUnlimited type.
                return Offerings.FirstOrDefault(x => x.Type == SubscriptionType.RadioPlusUnlimited);
            }
        }

        public Offering FreePremiumTier
        {
            get
            {
                return FreeTrials.FirstOrDefault(x => x.Type == SubscriptionType.RadioPlusUnlimited);
            }
        }

        /// <summary>
        /// Looks only at free trials, unlike the base PremiumTierAvailable, which is also true for
        /// a paid RadioPlusUnlimited offering.
        /// </summary>
        public bool FreePremiumTierAvailable
        {
            get
            {
                return FreePremiumTier != null;
            }
        }
    }
}
