using Nokia.Payments.States;

namespace Nokia.Entertainment.Music.Client.DependencyInjection
{
    /// <summary>
    /// Builds the payment state model over the shared payment state factory.
    /// </summary>
    internal sealed class PaymentStateModelProvider
    {
        public PaymentStateModel Create()
        {
            return new PaymentStateModel { PaymentStateFactory = Kernel_PaymentStateFactory.Get() };
        }
    }
}
