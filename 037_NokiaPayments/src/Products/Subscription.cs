/*
 * Wraps a premium offering as a subscription that can be purchased. Price and currency are copied
 * from the offering when the object is constructed. Purchasing goes straight to card authorisation
 * with the caller's payment product id, with no music-service step. The authorisation response is
 * recorded in PaymentResponse.
 */
using Nokia.Music.Private.Types.Account;
using System;
using System.Threading.Tasks;
using Nokia.Payments.States;
using Nokia.Payments.PaymentService.ServiceModels;
using Nokia.Payments.PaymentService.XmlData;

namespace Nokia.Payments.Products
{
    public class Subscription : PurchasableProductBase
    {
        public Subscription(PremiumOffering offering, string description, bool includeTax)
        {
            if (offering == null)
            {
                throw new ArgumentNullException("offering");
            }

            // An empty description is rejected with the same ArgumentNullException as a null one.
            if (String.IsNullOrEmpty(description))
            {
                throw new ArgumentNullException("description");
            }

            this.Offering = offering;
            this.Description = description;
            this.IncludesTax = includeTax;

            this.Price = Offering.PriceValue;
            this.Currency = Offering.PriceCurrency;
        }

        public PremiumOffering Offering
        {
            get;
            private set;
        }

        /// <summary>
        /// Read from the offering on every call rather than copied at construction.
        /// </summary>
        public int PricePeriod
        {
            get
            {
                return this.Offering.MembershipDays;
            }
        }

        internal override async Task<bool> Purchase(IPaymentStateFactory paymentStateFactory, CreditCard creditCard, string userId, string paymentProductId)
        {
            IServiceResponse<PaymentAuthorizationResponseType> paymentAuthorizationResponseType = await paymentStateFactory.PaymentService.AuthorisePaymentAsync(creditCard, new Product(paymentProductId, this.Currency, this.Price, this.IncludesTax));
            this.PaymentResponse = paymentAuthorizationResponseType;
            // Success means only that Status is OK; unlike Media, no content links are captured.
            return paymentAuthorizationResponseType.Status == CallState.OK;
        }
    }
}
