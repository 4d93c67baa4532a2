/*
 * Purchase outcome. Unset is zero, so an unassigned value reads as Unset.
 */
namespace GarvaTo.Features.Purchase
{
    public enum InAppPurchaseStatus
    {
        Unset,
        Purchased,
        Failed,
        UserCancelled,
        CannotMakePurchase,
        Pending
    }
}
