/*
 * ISubscriptions whose data can be set from a Subscriptions object.
 */
namespace GarvaTo.Features.Account.Subscriptions
{
    public interface ISetSubscriptions : ISubscriptions
    {
        void SetSubscriptions(Nokia.Music.Private.Types.Account.Subscriptions subscriptions);
    }
}
