using System.Collections.Generic;
using System.Threading.Tasks;
using Nokia.Service.Media.Types.Purchase;
using Nokia.Payments.PaymentService.ServiceModels;
using Nokia.Payments.PaymentService.XmlData;
using Nokia.Payments.States;

namespace Nokia.Payments.Products
{
    /// <summary>
    /// Base class for anything that can be purchased on the Nokia Music backend
    /// </summary>
    public abstract class PurchasableProductBase : IPurchasableProduct
    {
        /// <summary>
        /// The response returned by the most recent call to the Payment service
        /// </summary>
        public IServiceResponse<PaymentAuthorizationResponseType> PaymentResponse { get; internal set; }

        /// <summary>
        /// Setters are internal, so only this assembly fills in product details.
        /// </summary>
        public string Description { get; internal set; }

        public bool IncludesTax { get; internal set; }

        public double Price { get; internal set; }

        public string Currency { get; internal set; }

        public IList<ContentLink> ProductContentLinks { get; internal set; }

        /// <summary>
        /// Because it is internal, only types in this assembly can implement or call it.
        /// </summary>
        internal abstract Task<bool> Purchase(IPaymentStateFactory paymentStateFactory, CreditCard creditCard, string userId, string paymentProductId);
    }
}
