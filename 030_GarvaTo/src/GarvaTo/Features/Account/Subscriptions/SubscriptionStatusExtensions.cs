using Nokia.Music.Private.Types.Account;

namespace GarvaTo.Features.Account.Subscriptions
{
    public static class SubscriptionStatusExtensions
    {
        /// <summary>
        /// Returns True if the status presented refers to a user that is an active and confirmed subscriber
        /// </summary>
        public static bool IsActiveSubscriptionState(this SubscriptionStatus subscriptionStatus)
        {
            // Only Subscribed and SubscribedFromTrial count as active.
            return subscriptionStatus == SubscriptionStatus.Subscribed || subscriptionStatus == SubscriptionStatus.SubscribedFromTrial;
        }

        /// <summary>
        /// Returns True if the analysis of the subscription result indicates that the user is a Non Subscriber (i.e. Not Subscribed, SubscribedFromTrial or Trial)
        /// </summary>
        public static bool IsEligibleForFreeTrialState(this SubscriptionStatus subscriptionStatus)
        {
            // Every status other than Subscribed, SubscribedFromTrial and Trial is eligible,
            // including Overridden and any values added later.
            switch (subscriptionStatus)
            {
                case SubscriptionStatus.Subscribed:
                case SubscriptionStatus.SubscribedFromTrial:
                    return false;
            }

            return subscriptionStatus != SubscriptionStatus.Trial;
        }

        public static bool IsOverriddenSubscriptionState(this SubscriptionStatus subscriptionStatus)
        {
            return subscriptionStatus == SubscriptionStatus.Overridden;
        }
    }
}
