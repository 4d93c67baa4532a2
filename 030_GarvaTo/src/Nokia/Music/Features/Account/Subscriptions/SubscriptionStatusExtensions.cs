/*
 * Classifies SubscriptionStatus values for account logic, where Active and SystemGrace count as an
 * active subscription.
 */
using Nokia.Music.Private.Types.Account;

namespace Nokia.Music.Features.Account.Subscriptions
{
    public static class SubscriptionStatusExtensions
    {
        public static bool IsActiveSubscriptionState(this SubscriptionStatus subscriptionStatus)
        {
            return subscriptionStatus == SubscriptionStatus.Active || subscriptionStatus == SubscriptionStatus.SystemGrace;
        }

        public static bool IsEligibleForFreeTrialState(this SubscriptionStatus subscriptionStatus)
        {
            // A status is eligible unless it is one of the two active ones or EvaluationDisabled,
            // so any other status, including one added later, counts as eligible.
            switch (subscriptionStatus)
            {
                case SubscriptionStatus.Active:
                case SubscriptionStatus.SystemGrace:
                    return false;
                case SubscriptionStatus.EvaluationDisabled:
                    return false;
                default:
                    return true;
            }
        }
    }
}
