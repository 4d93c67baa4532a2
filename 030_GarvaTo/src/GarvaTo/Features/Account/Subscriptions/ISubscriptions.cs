using System.Collections.Generic;
using Nokia.Music.Private.Types.Account;

namespace GarvaTo.Features.Account.Subscriptions
{
    /// <summary>
    /// ActiveSubscription and ActiveOffering may be null when the user has no subscription.
    /// </summary>
    public interface ISubscriptions
    {
        Subscription ActiveSubscription { get; }
        Offering ActiveOffering { get; }
        bool OfferingAvailable { get; }
        IList<Offering> Offerings { get; }

        /// <summary>
        /// The offerings whose free trial can still be taken.
        /// </summary>
        IList<Offering> FreeTrials { get; }
        Upsells Upsells { get; }
        Offering ExpiredFreeTrial { get; }
    }
}
