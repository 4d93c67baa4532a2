/*
 * Drives the add-card step of a payment flow. It collects a card number, holder name, expiry month
 * and year, security code and, where the country needs one, a billing address. Each setter
 * validates its value at once and refreshes whether the primary command can run. ExecuteAsync
 * prepares the address list, listens for address selection changes, then awaits
 * TaskCompletionSource. OnPrimaryCommand completes that task with the next state, and
 * OnCancelCommand cancels it. Card setters write into the shared CreditCard, pick a validation
 * ruleset from it and store nullable error flags; a null flag means "not yet checked" and counts
 * as invalid.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Text.RegularExpressions;
using System.Globalization;
using System.Threading.Tasks;
using Nokia.Payments.Commands;
using Nokia.Payments.Validation;

namespace Nokia.Payments.States
{
    [SuppressMessage("Microsoft.Security", "CA2104: DoNotDeclareReadOnlyMutableReferenceTypes", Justification = "Only returned as an enumerble")]
    public sealed class PaymentStateAddCard : PaymentStateAddCardBase
    {
        /// <summary>
        /// Number of expiry years offered: with 25, the list runs from the current year up to the
        /// current year plus 24.
        /// </summary>
        public const int NumberOfYearsToDisplay = 25;
        /// <summary>
        /// Abbreviated month names of the culture current when the type was initialised. Index plus
        /// one is the month number used by CheckExpiration and the CreditCard setter.
        /// </summary>
        private static readonly string[] MonthList;
        private static readonly int[] YearList;
        private string _cardNumber;
        private string _nameOnCard;
        private string _cardEndMonth;
        private string _cardCsc;
        private int _cardEndYear;
        private bool _cardCscOnBack;
        private bool _cardCscOnFront;
        private bool _isAddingNewAddress;
        private bool _hasStoredAddresses;
        private bool _cardNumberEmptyError;
        private bool _cardNumberLengthError;
        private bool _cardNumberLuhnError;
        /// <summary>
        /// Nullable error flags: null means the field has not been validated yet. The public
        /// getters report null as false, so no error is shown, but CardIsValid requires every flag
        /// to hold an explicit false.
        /// </summary>
        private bool? _cardNumberError;
        private bool? _cardHolderNameError;
        private bool? _cardExpirationError;
        private bool? _cardCscError;
        private string _addressLine1;
        private string _addressLine2;
        private string _addressCity;
        private string _addressState;
        private string _addressPostcode;
        private string _addressTaxId;
        private bool? _addressLine1Error;
        private bool? _addressLine2Error;
        private bool? _addressCityError;
        private bool? _addressStateError;
        private bool? _addressPostcodeError;
        /// <summary>
        /// Latch for postcode validation: once a value reaches the minimum length it stays true, so
        /// later shorter values are validated too.
        /// </summary>
        private bool _addressPostcodeValidationEnabled;
        private bool? _addressTaxIdError;
        private CreditCard _creditCard;
        private Address _selectedAddress;

        /// <summary>
        /// Returns the shared static array itself, so every caller sees the same instance.
        /// </summary>
        public string[] Months
        {
            get { return MonthList; }
        }

        public int[] Years
        {
            get { return YearList; }
        }

        /// <summary>
        /// Text appropriately describing the purchase state.
        /// </summary>
        public override string Name
        {
            get { return "PaymentStateAddCard"; }
        }
        
        /// <summary>
        /// Runs once per application domain, so the year range is fixed from the year in which the
        /// type is first used.
        /// </summary>
        static PaymentStateAddCard()
        {
            YearList = new int[NumberOfYearsToDisplay];
            var currentYear = DateTime.Now.Year;

            for (int i = 0; i < NumberOfYearsToDisplay; i++)
            {
                YearList[i] = currentYear + i;
            }

            // The framework's month-name arrays carry a thirteenth entry that is empty for
            // twelve-month calendars. Dropping empty entries keeps index plus one equal to the
            // month number.
            MonthList = CultureInfo.CurrentCulture.DateTimeFormat.AbbreviatedMonthGenitiveNames.Where(x => !string.IsNullOrEmpty(x)).ToArray();
        }

        public PaymentStateAddCard()
        {
            // A card object exists from the start so the Check methods can write field values into
            // it before any card is supplied.
            _creditCard = new CreditCard();
        }

        public override async Task<IPaymentState> ExecuteAsync()
        {
            // Stored addresses may already have been supplied by the caller; otherwise an empty
            // list is used.
            Addresses = Addresses ?? new ObservableCollection<Address>();
            // Brazil always opens the new-address form, even when stored addresses exist.
            IsAddingNewAddress = !Addresses.Any() || ValidationRules.AddressValidation.CurrentCountry == Payments.PaymentService.XmlData.CountryCodeType.BR;
            HasStoredAddresses = Addresses.Any();
            
            // The placeholder is appended after the stored addresses. It starts selected only when
            // there are none, so an empty list opens on the new-address form.
            var placeholder = new Address.NewAddressPlaceholder();
            placeholder.IsSelected = !Addresses.Any();
            Addresses.Add(placeholder);

            // Hooked after the placeholder is added, so selecting the placeholder is also
            // observed.
            HookInToSelectedAddressChange();
            
            IPaymentState paymentState;

            try
            {
                // Completes when OnPrimaryCommand sets a result, or throws TaskCanceledException
                // when OnCancelCommand cancels it.
                var task = TaskCompletionSource.Task;
                await task;
                    
                // Detaches the handlers before the result is used, since the same address objects
                // are handed to the next state.
                UnHookInToSelectedAddressChange();
                
                paymentState = task.Result;
            }
            catch (TaskCanceledException)
            {
                // On cancel, users with saved cards return to PaymentStateInitialise; otherwise
                // the result is null.
                var existingCards = UserHasExistingCards ? PaymentStateFactory.Create<PaymentStateInitialise>() : null;
                paymentState = existingCards;
            }

            return paymentState;
        }

        private void HookInToSelectedAddressChange()
        {
            foreach (var address in Addresses)
            {
                address.PropertyChanged += AddressPropertyChanged;
            }
        }

        private void UnHookInToSelectedAddressChange()
        {
            foreach (var address in Addresses)
            {
                address.PropertyChanged -= AddressPropertyChanged;
            }
        }

        /// <summary>
        /// Any property change on any address refreshes the command, but only an IsSelected change
        /// re-derives the selection. The first selected address wins; choosing the placeholder
        /// clears SelectedAddress and switches to the new-address form.
        /// </summary>
        private void AddressPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            if (propertyChangedEventArgs.PropertyName == "IsSelected")
            {
                var selectedAddress = Addresses.FirstOrDefault(a => a.IsSelected);
                var newAddress = selectedAddress as Address.NewAddressPlaceholder;
                if (newAddress != null)
                {
                    SelectedAddress = null;
                    IsAddingNewAddress = true;
                }
                else
                {
                    SelectedAddress = selectedAddress;
                    IsAddingNewAddress = false;
                }
            }

            PrimaryCommand.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// The internal setter pre-fills the form from an existing card. It goes through the public
        /// setters, so each value is validated as if typed.
        /// </summary>
        public CreditCard CreditCard
        {
            get { return _creditCard; }

            internal set
            {
                _creditCard = value;

                if (_creditCard != null)
                {
                    CardNumber = _creditCard.CardNumber;
                    // Maps month 1–12 to the culture's names, so March (month 3) becomes the name
                    // at index 2.
                    CardEndMonth = Months[_creditCard.ExpirationDate.Month - 1];
                    // The month setter only checks expiry when a year is already set, so it may
                    // check against the old year. The year setter always re-runs CheckExpiration,
                    // so the final result uses both new values.
                    CardEndYear = _creditCard.ExpirationDate.Year;
                    CardCsc = _creditCard.SecurityCode;
                    NameOnCard = _creditCard.HolderName;

                    // if an address is set, check if it's in the list of addresses and select it if so,
                    // otherwise, set the fields of the new address form from the provided address data

                    if (_creditCard.Address != null)
                    {
                        if (_creditCard.Address.Id != null)
                        {
                            // Selects the stored address with the same Id, or null if none
                            // matches.
                            SelectedAddress = Addresses.FirstOrDefault(a => a.Id == _creditCard.Address.Id);
                        }
                        else
                        {
                            // These write the backing fields directly, so no validation or change
                            // notification runs and the address error flags keep their previous
                            // values.
                            _addressLine1 = _creditCard.Address.Line1;
                            _addressLine2 = _creditCard.Address.Line2;
                            _addressCity = _creditCard.Address.City;
                            _addressState = _creditCard.Address.State;
                            _addressPostcode = _creditCard.Address.Postcode;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Whitespace is removed before validation and storage, so "4111 1111" is kept as
        /// "41111111".
        /// </summary>
        public string CardNumber
        {
            get { return _cardNumber; }
            set
            {
                string strippedNumber = StripSpaces(value);
                CheckCardNumber(strippedNumber);
                SetProperty(ref _cardNumber, strippedNumber);
                // The ruleset is chosen from the card number, so a new number can change the rules
                // for name and security code. Non-empty values are therefore rechecked.
                if (!string.IsNullOrEmpty(NameOnCard))
                {
                    CheckCardName(NameOnCard);
                }
                if (!string.IsNullOrEmpty(CardCsc))
                {
                    CheckCsc(CardCsc);
                }
            }
        }

        public string NameOnCard
        {
            get { return _nameOnCard; }
            set
            {
                CheckCardName(value);
                SetProperty(ref _nameOnCard, value);
            }
        }

        public int CardEndYear
        {
            get { return _cardEndYear; }
            set
            {
                SetProperty(ref _cardEndYear, value);
                CheckExpiration();
            }
        }

        public string CardEndMonth
        {
            get { return _cardEndMonth; }
            set
            {
                SetProperty(ref _cardEndMonth, value);

                // Expiry is only checked once a year has been chosen, so picking just a month does
                // not flag an error.
                if (CardEndYear > 0)
                {
                    CheckExpiration();
                }
            }
        }

        public string CardCsc
        {
            get { return _cardCsc; }
            set
            {
                CheckCsc(value);
                SetProperty(ref _cardCsc, value);
            }
        }

        public bool CardCscOnBack
        {
            get { return _cardCscOnBack; }
            set
            {
                SetProperty(ref _cardCscOnBack, value);
            }
        }

        public bool CardCscOnFront
        {
            get { return _cardCscOnFront; }
            set
            {
                SetProperty(ref _cardCscOnFront, value);
            }
        }

        public bool CardNumberError
        {
            get { return _cardNumberError ?? false; }
            set
            {
                SetProperty(ref _cardNumberError, value);
            }
        }

        public bool CardNumberEmptyError
        {
            get { return _cardNumberEmptyError; }
            set
            {
                SetProperty(ref _cardNumberEmptyError, value);
            }
        }

        public bool CardNumberLengthError
        {
            get { return _cardNumberLengthError; }
            set
            {
                SetProperty(ref _cardNumberLengthError, value);
            }
        }


        public bool CardNumberLuhnError
        {
            get { return _cardNumberLuhnError; }
            set
            {
                SetProperty(ref _cardNumberLuhnError, value);
            }
        }

        public bool CardHolderNameError
        {
            get { return _cardHolderNameError ?? false; }
            set
            {
                SetProperty(ref _cardHolderNameError, value);
            }
        }

        public bool CardExpirationError
        {
            get { return _cardExpirationError ?? false; }
            set
            {
                SetProperty(ref _cardExpirationError, value);
            }
        }

        public bool CardCscError
        {
            get { return _cardCscError ?? false; }
            set
            {
                SetProperty(ref _cardCscError, value);
            }
        }

        /// <summary>
        /// True when either billing or buyer address is demanded by the current address rules.
        /// </summary>
        public bool IsAddressRequired
        {
            get
            {
                return ValidationRules.AddressValidation.BillingAddressRequired ||
                    ValidationRules.AddressValidation.BuyerAddressRequired;
            }
        }

        public bool StateListAvailable
        {
            get
            {
                return ValidationRules.AddressValidation.States.Any();
            }
        }

        public IEnumerable<State> States
        {
            get
            {
                return ValidationRules.AddressValidation.States;
            }
        }

        /// <summary>
        /// Raises CanExecuteChanged because AddressIsValid branches on this flag.
        /// </summary>
        public bool IsAddingNewAddress
        {
            get
            {
                return _isAddingNewAddress;
            }
            set
            {
                SetProperty(ref _isAddingNewAddress, value);
                PrimaryCommand.RaiseCanExecuteChanged();
            }
        }

        public bool HasStoredAddresses
        {
            get
            {
                return _hasStoredAddresses;
            }
            set
            {
                SetProperty(ref _hasStoredAddresses, value);
            }
        }

        public Address SelectedAddress
        {
            get
            {
                return _selectedAddress;
            }
            set
            {
                SetProperty(ref _selectedAddress, value);
                PrimaryCommand.RaiseCanExecuteChanged();
            }
        }

        public bool IsUSA
        {
            get
            {
                return ValidationRules.AddressValidation.CurrentCountry == Payments.PaymentService.XmlData.CountryCodeType.US;
            }
        }

        public bool IsBrazil
        {
            get
            {
                return ValidationRules.AddressValidation.CurrentCountry == Payments.PaymentService.XmlData.CountryCodeType.BR;
            }
        }

        public string AddressLine1
        {
            get { return _addressLine1; }
            set
            {
                SetProperty(ref _addressLine1, value);
                ValidateField(ValidationRules.AddressValidation.ValidateAddressLine, r => AddressLine1Error = r, value, true);
            }
        }

        public string AddressLine2
        {
            get { return _addressLine2; }
            set
            {
                SetProperty(ref _addressLine2, value);
                ValidateField(ValidationRules.AddressValidation.ValidateAddressLine, r => AddressLine2Error = r, value, false);
            }
        }

        public string AddressCity
        {
            get { return _addressCity; }
            set
            {
                SetProperty(ref _addressCity, value);
                ValidateField(ValidationRules.AddressValidation.ValidateCity, r => AddressCityError = r, value);
            }
        }

        public string AddressState
        {
            get { return _addressState; }
            set
            {
                SetProperty(ref _addressState, value);
                ValidateField(ValidationRules.AddressValidation.ValidateState, r => AddressStateError = r, value);
            }
        }

        /// <summary>
        /// Until the postcode first meets the minimum length, no validation runs. Its error flag
        /// stays null, so a required new address remains invalid.
        /// </summary>
        public string AddressPostcode
        {
            get { return _addressPostcode; }
            set
            {
                SetProperty(ref _addressPostcode, value);
                if (!_addressPostcodeValidationEnabled)
                {
                    _addressPostcodeValidationEnabled = ValidationRules.AddressValidation.ValidatePostcodeMinimumLength(value);
                }

                if (_addressPostcodeValidationEnabled)
                {
                    ValidateField(ValidationRules.AddressValidation.ValidatePostcode, r => AddressPostcodeError = r, value);
                }
            }
        }

        public string AddressTaxId
        {
            get { return _addressTaxId; }
            set
            {
                SetProperty(ref _addressTaxId, value);
                ValidateField(ValidationRules.AddressValidation.ValidateTaxId, r => AddressTaxIdError = r, value);
            }
        }

        public bool AddressLine1Error
        {
            get { return _addressLine1Error ?? false; }
            set { SetProperty(ref _addressLine1Error, value); }
        }

        public bool AddressLine2Error
        {
            get { return _addressLine2Error ?? false; }
            set { SetProperty(ref _addressLine2Error, value); }
        }

        public bool AddressCityError
        {
            get { return _addressCityError ?? false; }
            set { SetProperty(ref _addressCityError, value); }
        }

        public bool AddressStateError
        {
            get { return _addressStateError ?? false; }
            set { SetProperty(ref _addressStateError, value); }
        }

        public bool AddressPostcodeError
        {
            get { return _addressPostcodeError ?? false; }
            set { SetProperty(ref _addressPostcodeError, value); }
        }

        public bool AddressTaxIdError
        {
            get { return _addressTaxIdError ?? false; }
            set { SetProperty(ref _addressTaxIdError, value); }
        }
        
        protected override bool CanPrimaryCommand()
        {
            return CardIsValid && AddressIsValid;
        }

        protected override bool CanCancelCommand()
        {
            return true;
        }

        /// <summary>
        /// Validity is checked again here, so calling the command directly cannot advance with bad
        /// data.
        /// </summary>
        protected override void OnPrimaryCommand()
        {
            if (CardIsValid && AddressIsValid)
            {
                var nextState = PaymentStateFactory.Create<PaymentStateAddingCard>();

                if (IsAddressRequired)
                {
                    // The address is attached only when required: the chosen stored address, or
                    // else one built from the form fields.
                    CreditCard.Address = SelectedAddress ?? BuildNewAddress();
                }

                nextState.CreditCard = CreditCard;
                nextState.Addresses = Addresses;
                nextState.UserHasExistingCards = UserHasExistingCards;
                // Completes the task awaited in ExecuteAsync, which then returns this next state.
                TaskCompletionSource.SetResult(nextState);
            }
        }

        protected override void OnCancelCommand()
        {
            TaskCompletionSource.SetCanceled();
        }

        /// <summary>
        /// Every card field must have been validated and found correct; a field never set counts as
        /// invalid.
        /// </summary>
        public bool CardIsValid
        {
            get
            {
                return _cardNumberError.HasValue && !_cardNumberError.Value
                    && _cardHolderNameError.HasValue && !_cardHolderNameError.Value
                    && _cardExpirationError.HasValue && !_cardExpirationError.Value
                    && _cardCscError.HasValue && !_cardCscError.Value;
            }
        }

        private void CheckExpiration()
        {
            // Converts the chosen name back to a month number. A null or unknown name gives
            // IndexOf -1, which becomes 0.
            var cardEndMonth = Array.IndexOf(MonthList, CardEndMonth) + 1;

            if (cardEndMonth == 0 || CardEndYear == 0)
            {
                CardExpirationError = true;
                return;
            }

            // The expiry is the last second of the month's last day, so month 2 of a leap year
            // gives day 29 at 23:59:59.
            CreditCard.ExpirationDate = new DateTime(CardEndYear, cardEndMonth, DateTime.DaysInMonth(CardEndYear, cardEndMonth), 23, 59, 59);

            if (ValidationRules.SelectValidationRuleset(CreditCard))
            {
                CardExpirationError = ValidationRules.CurrentRuleset.ValidateExpirationDate(CreditCard) != ValidationResult.Ok;
            }
            else
            {
                // if we don't know what type of card it is, allow the user to continue if the expiration isn't in the past
                CardExpirationError = CreditCard.ExpirationDate < DateTime.UtcNow;
            }

            PrimaryCommand.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// The number is written into the card first, because ruleset selection reads it.
        /// </summary>
        private void CheckCardNumber(string value)
        {
            CreditCard.CardNumber = value;

            if (ValidationRules.SelectValidationRuleset(CreditCard))
            {
                // The security code location is refreshed only when a ruleset matches; otherwise
                // the previous flags stay.
                DetermineCardCscLocation();

                var validationError = ValidationRules.CurrentRuleset.ValidateCardNumber(CreditCard);
                CardNumberError = validationError != ValidationResult.Ok;
                var validationErrorIfNum = CardNumberError ? validationError : ValidationResult.Ok;
                // The card type is cleared while the number is invalid and taken from the matched
                // ruleset once valid.
                CreditCard.CardType = CardNumberError ? String.Empty : ValidationRules.CurrentRuleset.CardType;

                SetNumberValidationError(validationErrorIfNum);
            }
            else
            {
                // With no matching ruleset, a blank value counts as missing. Any other value is
                // treated as a format mismatch and shown through the Luhn flag.
                var validationError = string.IsNullOrWhiteSpace(value) ? ValidationResult.RequiredNotPresent : ValidationResult.FormatMismatch;
                SetNumberValidationError(validationError);
            }

            PrimaryCommand.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// With no matching ruleset the name flag is left as it was, so a still-null flag keeps the
        /// card invalid. The CardNumber setter rechecks the name once a number is recognised.
        /// </summary>
        private void CheckCardName(string value)
        {
            CreditCard.HolderName = value;

            if (ValidationRules.SelectValidationRuleset(CreditCard))
            {
                CardHolderNameError = ValidationRules.CurrentRuleset.ValidateCardholderName(CreditCard) != ValidationResult.Ok;
            }

            PrimaryCommand.RaiseCanExecuteChanged();
        }

        private void CheckCsc(string value)
        {
            CreditCard.SecurityCode = value;

            if (ValidationRules.SelectValidationRuleset(CreditCard))
            {
                CardCscError = ValidationRules.CurrentRuleset.ValidateCsc(CreditCard) != ValidationResult.Ok;
            }

            PrimaryCommand.RaiseCanExecuteChanged();
        }

        private void DetermineCardCscLocation()
        {
            // A ruleset that does not state a location yields false for that side.
            CardCscOnBack = ValidationRules.CurrentRuleset.CscOnBack ?? false;
            CardCscOnFront = ValidationRules.CurrentRuleset.CscOnFront ?? false;
        }


        /// <summary>
        /// Maps one result onto the three specific flags and derives the overall flag from them.
        /// Any other result leaves all four false.
        /// </summary>
        private void SetNumberValidationError(ValidationResult validationError)
        {
            CardNumberEmptyError = validationError == ValidationResult.RequiredNotPresent;
            CardNumberLengthError = validationError == ValidationResult.LengthMismatch;
            CardNumberLuhnError = validationError == ValidationResult.FormatMismatch;
            CardNumberError = CardNumberEmptyError || CardNumberLengthError || CardNumberLuhnError;

        }

        private static string StripSpaces(string value)
        {
            // Removes every whitespace character, including tabs and line breaks; null passes
            // through unchanged.
            return value != null ? Regex.Replace(value, @"\s", string.Empty) : null;
        }

        public bool AddressIsValid
        {
            get
            {
                if (!IsAddressRequired)
                {
                    return true;
                }

                if (!IsAddingNewAddress)
                {
                    return SelectedAddress != null;
                }
                else
                {
                    return (_addressLine1Error.HasValue && !_addressLine1Error.Value) &&
                        (!_addressLine2Error.HasValue || !_addressLine2Error.Value) &&
                        (_addressCityError.HasValue && !_addressCityError.Value) &&
                        (_addressStateError.HasValue && !_addressStateError.Value) &&
                        (_addressPostcodeError.HasValue && !_addressPostcodeError.Value);
                }
            }
        }

        /// <summary>
        /// The setter's return value is ignored. The command is refreshed after every field change
        /// so the button tracks validity.
        /// </summary>
        private void ValidateField(Func<string, ValidationResult> validationMethod,
            Func<bool, bool> errorSetter, string value)
        {
            bool valid = validationMethod(value) == ValidationResult.Ok;
            errorSetter(!valid);
            PrimaryCommand.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Same as the overload above, but also passes whether the field is required to the
        /// validator.
        /// </summary>
        private void ValidateField(Func<string, bool, ValidationResult> validationMethod,
            Func<bool, bool> errorSetter, string value, bool required)
        {
            bool valid = validationMethod(value, required) == ValidationResult.Ok;
            errorSetter(!valid);
            PrimaryCommand.RaiseCanExecuteChanged();
        }

        private Address BuildNewAddress()
        {
            // Country is the enum member's name. Brazilian addresses are marked Business and all
            // others Personal.
            var address = new Address
            {
                Line1 = AddressLine1,
                Line2 = AddressLine2,
                City = AddressCity,
                State = AddressState,
                Postcode = AddressPostcode,
                Country = ValidationRules.AddressValidation.CurrentCountry.ToString(),
                TaxId = AddressTaxId,
                Kind = (ValidationRules.AddressValidation.CurrentCountry == Payments.PaymentService.XmlData.CountryCodeType.BR)
                        ? AddressKind.Business : AddressKind.Personal
            };

            return address;
        }
    }
}
