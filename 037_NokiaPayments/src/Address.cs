/*
 * Holds a postal address for binding in the payment UI and converts it to and from the payment
 * service's XML address types. Build copies a billing address returned by the service into an
 * Address. ToBillingAddressType and ToBuyerAddressType turn it back into request elements. Country
 * travels as the text name of a country enum in both directions.
 */
using System;
using Nokia.Payments.PaymentService.XmlData;
using Nokia.Payments.States;

namespace Nokia.Payments
{
    public class Address : BindableBase
    {
        private string _line1;
        private string _line2;
        private string _city;
        private string _state;
        private string _postcode;
        private bool _isSelected;
        private string _taxId;

        /// <summary>
        /// Adds no members, so code can tell a placeholder from a real address only by its runtime
        /// type.
        /// </summary>
        public class NewAddressPlaceholder:Address
        {
            
        }

        public string Id { get; set; }

        public string Country { get; set; }

        public AddressKind Kind { get; set; }

        /// <summary>
        /// The address fields and IsSelected are set through SetProperty, while Id, Country and
        /// Kind are plain auto-properties that bypass it.
        /// </summary>
        public string Line1
        {
            get { return _line1; }
            set { SetProperty(ref _line1, value); }
        }

        public string Line2
        {
            get { return _line2; }
            set { SetProperty(ref _line2, value); }
        }

        public string City
        {
            get { return _city; }
            set { SetProperty(ref _city, value); }
        }

        public string State
        {
            get { return _state; }
            set { SetProperty(ref _state, value); }
        }

        public string Postcode
        {
            get { return _postcode; }
            set { SetProperty(ref _postcode, value); }
        }

        public string TaxId
        {
            get { return _taxId; }
            set { SetProperty(ref _taxId, value); }
        }

        public bool IsSelected
        {
            get { return _isSelected; }
            set { SetProperty(ref _isSelected, value); }
        }

        #region Converters

        /// <summary>
        /// Id and the address lines are copied as they come. Kind and TaxId are not set, so Kind
        /// stays at its default value and TaxId stays null.
        /// </summary>
        internal static Address Build(ContextBillingAddressType address)
        {
            return new Address
            {
                Id = address.addressId,
                Line1 = address.line1,
                Line2 = address.line2,
                City = address.city,
                State = address.state,
                Postcode = address.postCode,
                Country = address.country.ToString(),
            };
        }

        /// <summary>
        /// Enum.Parse here is case-sensitive, so it throws if Country is null or is not an exact
        /// member name; a lower-case name fails even when it would match ignoring case. TaxId is
        /// not carried over.
        /// </summary>
        internal BillingAddressType ToBillingAddressType()
        {
            return new BillingAddressType
                {
                    line1 = Line1,
                    line2 = Line2,
                    city = City,
                    state = State,
                    postCode = Postcode,
                    country = (CountryCodeType)Enum.Parse(typeof(CountryCodeType), Country, false),
                };
        }

        /// <summary>
        /// Uses the same mapping and case-sensitive country parsing as ToBillingAddressType, and
        /// also copies the tax identifier.
        /// </summary>
        internal BuyerAddressType ToBuyerAddressType()
        {
            return new BuyerAddressType
                {
                    line1 = Line1,
                    line2 = Line2,
                    city = City,
                    state = State,
                    postCode = Postcode,
                    country = (CountryCodeType)Enum.Parse(typeof(CountryCodeType), Country, false),
                    taxId = TaxId
                };
        }

        #endregion
    }
}
