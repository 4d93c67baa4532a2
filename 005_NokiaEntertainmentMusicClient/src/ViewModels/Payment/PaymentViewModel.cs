/*
 * Exposes an injected payment processor to the view; the view model holds no other state or logic.
 */
namespace Nokia.Entertainment.Music.Client.ViewModels.Payment
{
    using Nokia.Entertainment.Music.Client.Models.Payment;
    using Nokia.Music.Features.Platform;

    internal sealed class PaymentViewModel : ViewModelBase
    {
        public PaymentViewModel(IDispatcher dispatcher)
            : base(dispatcher)
        {
        }

        [Inject]
        public IPaymentProcessor PaymentProcessor { get; set; }
    }
}
