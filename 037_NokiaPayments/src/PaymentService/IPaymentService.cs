using System.Threading.Tasks;
using Nokia.Payments.PaymentService.ServiceModels;
using Nokia.Payments.PaymentService.XmlData;

namespace Nokia.Payments.PaymentService
{
    /// <summary>
    /// The calls the payment states make to the payment service.
    /// </summary>
    public interface IPaymentService
    {
        /// <summary>
        /// Opens a purchase session and reads the user's stored instruments and payment methods.
        /// </summary>
        Task<IServiceResponse<PurchaseInformationResponseType>> StartPaymentSessionAsync();

        /// <summary>
        /// Authorises a payment for the product with the instrument, inside the open session.
        /// </summary>
        Task<IServiceResponse<PaymentAuthorizationResponseType>> AuthorisePaymentAsync(IPaymentInstrument paymentInstriment, IProduct product);

        /// <summary>
        /// Stores a new card on the user's account.
        /// </summary>
        Task<IServiceResponse<AddCardResponseType>> AddCardAsync(CreditCard card);

        /// <summary>
        /// Reads the card rules, stored addresses and address rules for adding a card.
        /// </summary>
        Task<IServiceResponse<CardContextResponseType>> InitialiseCardContextAsync();

        /// <summary>
        /// Forgets the open purchase session.
        /// </summary>
        void ClearSession();
    }
}
