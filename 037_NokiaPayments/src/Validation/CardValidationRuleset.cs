using System;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Nokia.Payments.PaymentService.XmlData;

namespace Nokia.Payments.Validation
{
    /// <summary>
    /// The rules of one card type: how its numbers start and how long they are, the check digit
    /// test, and whether a holder name, an expiry date and a security code (of what length, on
    /// which side) are needed.
    /// </summary>
    public sealed class CardValidationRuleset
    {
        private readonly Regex _issuerMatch;
        private readonly Regex _numberPattern;
        private readonly int _numberMinLength;
        private readonly int _numberMaxLength;
        private readonly CardValidationModeType? _validationMode;
        private readonly bool _requiresHolderName;
        private readonly bool _requiresExpirationDate;

        /// <summary>
        /// Rules of a card type offered for a new card (card context answer).
        /// </summary>
        public CardValidationRuleset(CardPaymentMethodType paymentMethod)
        {
            CardType = paymentMethod.type.ToString();
            var validation = paymentMethod.Validation;
            if (validation != null)
            {
                _issuerMatch = string.IsNullOrEmpty(validation.issuerMatch) ? null : new Regex(validation.issuerMatch);
                _numberPattern = string.IsNullOrEmpty(validation.cardNoLen) ? null : new Regex(validation.cardNoLen);
                _validationMode = validation.validationModeSpecified ? validation.validationMode : (CardValidationModeType?)null;
                if (validation.CardNo != null)
                {
                    _numberMinLength = validation.CardNo.minSpecified ? validation.CardNo.min : 0;
                    _numberMaxLength = validation.CardNo.maxSpecified ? validation.CardNo.max : 0;
                }
            }

            var required = paymentMethod.Required;
            RequiresCsc = required != null && required.Csc != null;
            if (required != null)
            {
                _requiresHolderName = string.Equals(required.cardHolderName, "true", StringComparison.OrdinalIgnoreCase)
                    || string.Equals(required.cardHolderName, "required", StringComparison.OrdinalIgnoreCase);
                _requiresExpirationDate = !required.expirationDateSpecified || required.expirationDate;
                SetCsc(required.Csc == null ? null : (short?)(required.Csc.minSpecified ? required.Csc.min : (short)0),
                       required.Csc == null ? null : (short?)(required.Csc.maxSpecified ? required.Csc.max : (short)0),
                       required.Csc != null && required.Csc.locSpecified ? required.Csc.loc : (CardCodeLocationType?)null);
            }
        }

        /// <summary>
        /// Rules of a stored card's payment method (purchase information answer): used to check
        /// the security code entered for the stored card.
        /// </summary>
        public CardValidationRuleset(ValidationType validation)
        {
            _issuerMatch = string.IsNullOrEmpty(validation.issuerMatchPattern) ? null : new Regex(validation.issuerMatchPattern);
            _numberPattern = string.IsNullOrEmpty(validation.cardNumberPattern) ? null : new Regex(validation.cardNumberPattern);
            _validationMode = validation.cardValidationModeSpecified ? validation.cardValidationMode : (CardValidationModeType?)null;
            _requiresExpirationDate = !validation.requiresExpirationDateSpecified || validation.requiresExpirationDate;
            RequiresCsc = validation.requiresCscSpecified ? validation.requiresCsc : validation.Csc != null;
            if (validation.Csc != null)
            {
                SetCsc(validation.Csc.minSpecified ? validation.Csc.min : (short)0,
                       validation.Csc.maxSpecified ? validation.Csc.max : (short)0,
                       validation.Csc.locSpecified ? validation.Csc.loc : (CardCodeLocationType?)null);
            }
        }

        /// <summary>
        /// The card type's name (a CardPaymentMethodNameType member), sent with a new card.
        /// </summary>
        public string CardType { get; private set; }

        public bool RequiresCsc { get; private set; }

        public int CscMinLength { get; private set; }

        public int CscMaxLength { get; private set; }

        /// <summary>
        /// Null when the service did not say where the security code is printed.
        /// </summary>
        public bool? CscOnBack { get; private set; }

        public bool? CscOnFront { get; private set; }

        public bool MatchesIssuer(string cardNumber)
        {
            return _issuerMatch != null && !string.IsNullOrEmpty(cardNumber) && _issuerMatch.IsMatch(cardNumber);
        }

        public ValidationResult ValidateCardNumber(CreditCard card)
        {
            var number = card.CardNumber;
            if (string.IsNullOrWhiteSpace(number))
            {
                return ValidationResult.RequiredNotPresent;
            }

            if (!number.All(char.IsDigit))
            {
                return ValidationResult.FormatMismatch;
            }

            if ((_numberMinLength > 0 && number.Length < _numberMinLength)
                || (_numberMaxLength > 0 && number.Length > _numberMaxLength)
                || (_numberPattern != null && !_numberPattern.IsMatch(number)))
            {
                return ValidationResult.LengthMismatch;
            }

            return PassesCheckDigit(number) ? ValidationResult.Ok : ValidationResult.FormatMismatch;
        }

        public ValidationResult ValidateCardholderName(CreditCard card)
        {
            if (string.IsNullOrWhiteSpace(card.HolderName))
            {
                return _requiresHolderName ? ValidationResult.RequiredNotPresent : ValidationResult.Ok;
            }

            return ValidationResult.Ok;
        }

        /// <summary>
        /// A card is usable through the last day of its expiry month.
        /// </summary>
        public ValidationResult ValidateExpirationDate(CreditCard card)
        {
            if (card.ExpirationDate == default(DateTime))
            {
                return _requiresExpirationDate ? ValidationResult.RequiredNotPresent : ValidationResult.Ok;
            }

            return card.ExpirationDate < DateTime.UtcNow ? ValidationResult.Expired : ValidationResult.Ok;
        }

        public ValidationResult ValidateCsc(CreditCard card)
        {
            var csc = card.SecurityCode;
            if (string.IsNullOrEmpty(csc))
            {
                return RequiresCsc ? ValidationResult.RequiredNotPresent : ValidationResult.Ok;
            }

            if (!csc.All(char.IsDigit))
            {
                return ValidationResult.FormatMismatch;
            }

            if (csc.Length < CscMinLength || (CscMaxLength > 0 && csc.Length > CscMaxLength))
            {
                return ValidationResult.LengthMismatch;
            }

            return ValidationResult.Ok;
        }

        private void SetCsc(short? min, short? max, CardCodeLocationType? location)
        {
            CscMinLength = min ?? 0;
            CscMaxLength = max ?? 0;
            if (location.HasValue)
            {
                CscOnBack = location.Value == CardCodeLocationType.Back;
                CscOnFront = location.Value == CardCodeLocationType.Front;
            }
        }

        /// <summary>
        /// Luhn: the digit sum (every second digit from the right doubled) divides by 10; Luhn5:
        /// the same sum divides by 5; no mode: no check digit.
        /// </summary>
        private bool PassesCheckDigit(string number)
        {
            if (!_validationMode.HasValue || _validationMode.Value == CardValidationModeType.None)
            {
                return true;
            }

            var sum = 0;
            var doubled = false;
            for (var i = number.Length - 1; i >= 0; i--)
            {
                var digit = int.Parse(number[i].ToString(), CultureInfo.InvariantCulture);
                if (doubled)
                {
                    digit *= 2;
                    if (digit > 9)
                    {
                        digit -= 9;
                    }
                }

                doubled = !doubled;
                sum += digit;
            }

            return sum % (_validationMode.Value == CardValidationModeType.Luhn5 ? 5 : 10) == 0;
        }
    }
}
