/*
 * Opens the subscriptions view, or the packages view for a given offering.
 */
using GarvaTo.Features.Purchase;

namespace GarvaTo.Features.Upsell
{
    public interface ISubscriptionRedirectService
    {
        void ShowSubscriptionsViewModel();

        void ShowSubscriptionPackagesViewModel(OfferingWrapper offering);
    }
}
