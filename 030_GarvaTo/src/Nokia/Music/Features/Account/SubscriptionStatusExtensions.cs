/*
 * Extension methods that sort a SubscriptionStatus value into groups: one tells whether the status
 * counts as active, the other whether a free trial can be offered.
 */
using Nokia.Music.Private.Types.Account;

namespace Nokia.Music.Features.Account
{
    public static class SubscriptionStatusExtensions
    {
        public static bool IsActiveSubscriptionState(this SubscriptionStatus subscriptionStatus)
        {
            var returnValue =
                subscriptionStatus == SubscriptionStatus.Subscribed
                || subscriptionStatus == SubscriptionStatus.AdFreeTrial;

            return returnValue;
        }

        public static bool IsEligibleForFreeTrialState(this SubscriptionStatus subscriptionStatus)
        {
            // Any status outside these three is eligible, so CmgActivationPending is neither
            // active nor eligible.
            var returnValue = !(
                subscriptionStatus == SubscriptionStatus.Subscribed
                || subscriptionStatus == SubscriptionStatus.AdFreeTrial
                || subscriptionStatus == SubscriptionStatus.CmgActivationPending);

            return returnValue;
        }
    }
}
