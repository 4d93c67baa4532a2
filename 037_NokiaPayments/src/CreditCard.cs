/*
 * Represents a stored or newly entered payment card for binding in the payment UI and converts it
 * between the service's XML types. Build reads a stored instrument returned by the service.
 * ToXmlType produces the card element for a request and attaches the card's Address either by id
 * or as a full billing or buyer address.
 */
using System;
using Nokia.Payments.Logging;
using Nokia.Payments.PaymentService.XmlData;
using Nokia.Payments.Products;
using Nokia.Payments.States;
using Nokia.Payments.Validation;

namespace Nokia.Payments
{

    public sealed class CreditCard : BindableBase, IPaymentInstrument
    {

        /// <summary>
        /// Starts as an empty string rather than null, so a card built from a stored instrument
        /// sends an empty csc unless a code is entered.
        /// </summary>
        private string _securityCode = string.Empty;
        private bool _default;

        public string Id { get; set; }

        public bool Disabled { get; set; }

        public string DisplayName { get; set; }

        public string HolderName { get; set; }

        public DateTime ExpirationDate { get; set; }

        public string CardNumber { get; set; }

        public string CardType { get; set; }

        public bool RequiresCsc { get; set; }

        public Address Address { get; set; }

        public CardValidationRuleset ValidationRules { get; set; }

        public string SecurityCode
        {
            get { return _securityCode; }
            set { SetProperty(ref _securityCode, value); }
        }

        public bool Default
        {
            get { return _default; }
            set { SetProperty(ref _default, value); }
        }

        #region Converters

        /// <summary>
        /// HolderName, Address and SecurityCode are not filled here. RequiresCsc is true only when
        /// the service both marked requiresCsc as specified and set it.
        /// </summary>
        internal static CreditCard Build(StoredInstrumentType storedCreditCards)
        {
            return new CreditCard
                       {
                           Id = storedCreditCards.id,
                           Disabled = storedCreditCards.disabled,
                           DisplayName = storedCreditCards.nickName,
                           ExpirationDate = storedCreditCards.expirationDate,
                           CardNumber = storedCreditCards.detail,
                           CardType = storedCreditCards.type.ToString(),
                           Default = storedCreditCards.userPreferred,
                           RequiresCsc = (storedCreditCards.requiresCscSpecified ? storedCreditCards.requiresCsc : false)
                       };
        }

        /// <summary>
        /// Logs and returns null when CardType does not parse, ignoring case, as a card payment
        /// method name. Expiry is written as a two-digit month and a four-digit year; for example,
        /// month 3 becomes "03".
        /// </summary>
        internal CardType ToXmlType()
        {
            CardPaymentMethodNameType cardType;
            try
            {
                cardType = (CardPaymentMethodNameType)Enum.Parse(typeof(CardPaymentMethodNameType), this.CardType, true);
            }
            catch (Exception ex)
            {
                Logger.Error(this, "Exception in ToXmlType when converting {0} to CardPaymentMethodNameType: {1}", this.CardType, ex);
                return null;
            }

            var cardTypeObject = new CardType
            {
                type = cardType,
                cardHolderName = HolderName,
                nickName = DisplayName,
                cardNumber = CardNumber,
                csc = SecurityCode,
                expirationMonth = ExpirationDate.Month.ToString("00"),
                expirationYear = ExpirationDate.Year.ToString("0000")
            };

            // An address with an Id is referenced by id alone. Otherwise Kind picks the full
            // billing or buyer form. Any other Kind leaves Item unset, as a null Address does.
            if (this.Address != null)
            {
                if (this.Address.Id != null)
                {
                    cardTypeObject.Item = new BillingAddressIdentifierType { id = this.Address.Id };
                }
                else if (this.Address.Kind == AddressKind.BillingAddress)
                {
                    cardTypeObject.Item = this.Address.ToBillingAddressType();
                }
                else if (this.Address.Kind == AddressKind.BuyerAddress)
                {
                    cardTypeObject.Item = this.Address.ToBuyerAddressType();
                }
            }

            return cardTypeObject;
        }

        #endregion
    }
}
