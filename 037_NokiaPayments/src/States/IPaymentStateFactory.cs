using Nokia.Music.Private;
using Nokia.Payments.PaymentService;
using Nokia.Payments.Products;
using Nokia.Payments.Validation;

namespace Nokia.Payments.States
{
    /// <summary>
    /// Creates the payment states and holds what they share during one purchase.
    /// </summary>
    public interface IPaymentStateFactory
    {
        IPaymentAccount PaymentAccount { get; }

        IPaymentService PaymentService { get; }

        IMusicClientFactory MusicClientFactory { get; }

        IPurchasableProduct ProductForPurchase { get; set; }

        string TransactionId { get; set; }

        string OpeProductId { get; set; }

        PaymentAccountResponse AccountResponse { get; set; }

        IPaymentValidationRules ValidationRules { get; }

        TState Create<TState>() where TState : PaymentStateBase;

        IPaymentState CreateInitialState();

        IPaymentState CreateFailState();
    }
}
