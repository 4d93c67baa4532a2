using Nokia.Entertainment.Music.Client.Models.Payment;
using Nokia.Payments.PaymentService;
using Nokia.Payments.States;

namespace Nokia.Entertainment.Music.Client.DependencyInjection
{
    /// <summary>
    /// Builds the payment state factory: the user's account, the payment service client (over the
    /// app's music client, to the payment service the settings name) and the music client factory.
    /// </summary>
    internal sealed class PaymentStateFactoryProvider
    {
        public PaymentStateFactory Create()
        {
            var paymentService = new OPEPaymentService(
                new PaymentSettings(Kernel_NokiaOpeSettings.Get()),
                new PaymentDeviceInformation(Kernel_DeviceIdentifier.Get(), Kernel_Culture.Get()),
                Kernel_MusicClientFactory.Get());
            return new PaymentStateFactory(new PaymentAccount(Kernel_Account.Get()), paymentService, Kernel_MusicClientFactory.Get());
        }
    }
}
