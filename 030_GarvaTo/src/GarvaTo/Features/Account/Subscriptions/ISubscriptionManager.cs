/*
 * Exposes current subscriptions, starts a paid or free-trial acquisition of an offering, and
 * notifies if a free trial has expired.
 */
using System.Threading.Tasks;
using GarvaTo.Features.Purchase;

namespace GarvaTo.Features.Account.Subscriptions
{
    public interface ISubscriptionManager
    {
        ISubscriptions Subscriptions { get; }
        Task AcquirePaidSubscription(OfferingWrapper offering);
        Task AcquireFreeTrial(OfferingWrapper offering);
        void NotifyIfFreeTrialHasExpired();
    }
}
