using Nokia.Music.Private.Types.Payments;

namespace GarvaTo.Features.Purchase
{
    /// <summary>
    /// Adds the ability to replace the provider data.
    /// </summary>
    public interface ISetPaymentProviders : IPaymentProviders
    {
        /// <summary>
        /// Trigger the binding of provider and update of constructed properties
        /// </summary>
        void SetPaymentProviders(AvailableProviders availableProviders);
    }
}
