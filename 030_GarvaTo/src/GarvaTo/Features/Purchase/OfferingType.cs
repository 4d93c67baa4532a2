/*
 * Offering kinds. Default is zero, so default(OfferingType) is Default.
 */
namespace GarvaTo.Features.Purchase
{
    public enum OfferingType
    {
        Default,
        ActiveDefault,
        ActiveSubscription,
        ActiveSubscriptionCancelled,
        None
    }
}
