using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Nokia.Payments.PaymentService.XmlData;

namespace Nokia.Payments.Validation
{
    /// <summary>
    /// The address rules of the user's country, from the card context's configuration: whether a
    /// billing or buyer address is needed, the states to pick from, and the postcode and tax id
    /// formats of the United States and Brazil.
    /// </summary>
    public sealed class AddressValidationRules
    {
        private static readonly Regex UsPostcode = new Regex(@"^\d{5}(-?\d{4})?$");
        private static readonly Regex BrazilPostcode = new Regex(@"^\d{5}-?\d{3}$");

        /// <summary>
        /// A street line of up to 100 characters, none of them markup or currency symbols.
        /// </summary>
        private static readonly Regex AddressLine = new Regex("^[^<>\\|\\*\\^~§!@£$¤%&{}()\\[\\]=?+¡¿\"€¥\\\\]{0,100}$");

        private readonly List<State> _states = new List<State>();

        /// <summary>
        /// No address required, no states, no country known.
        /// </summary>
        public AddressValidationRules()
        {
        }

        public AddressValidationRules(ConfigurationDataType configuration)
        {
            if (configuration == null)
            {
                return;
            }

            BillingAddressRequired = configuration.billingAddressRequiredSpecified && configuration.billingAddressRequired;
            BuyerAddressRequired = configuration.buyerAddressRequiredSpecified && configuration.buyerAddressRequired;
            if (configuration.countrySpecified)
            {
                CurrentCountry = configuration.country;
            }

            if (configuration.States != null)
            {
                _states.AddRange(configuration.States.Select(s => new State(s.value, s.displayName ?? s.value)));
            }
        }

        public CountryCodeType? CurrentCountry { get; private set; }

        public bool BillingAddressRequired { get; private set; }

        public bool BuyerAddressRequired { get; private set; }

        public IEnumerable<State> States
        {
            get { return _states; }
        }

        public ValidationResult ValidateAddressLine(string value, bool required)
        {
            if (string.IsNullOrWhiteSpace(value))
            {
                return required ? ValidationResult.RequiredNotPresent : ValidationResult.Ok;
            }

            return AddressLine.IsMatch(value) ? ValidationResult.Ok : ValidationResult.FormatMismatch;
        }

        public ValidationResult ValidateCity(string value)
        {
            return ValidateAddressLine(value, true);
        }

        /// <summary>
        /// Where the country has a state list, the value must be one of its codes; elsewhere any
        /// value, or none, is accepted.
        /// </summary>
        public ValidationResult ValidateState(string value)
        {
            if (!_states.Any())
            {
                return ValidationResult.Ok;
            }

            if (string.IsNullOrEmpty(value))
            {
                return ValidationResult.RequiredNotPresent;
            }

            return _states.Any(s => s.Code == value) ? ValidationResult.Ok : ValidationResult.FormatMismatch;
        }

        /// <summary>
        /// True once the value is long enough to be checked as a whole postcode.
        /// </summary>
        public bool ValidatePostcodeMinimumLength(string value)
        {
            return value != null && value.Length >= PostcodeMinimumLength;
        }

        public ValidationResult ValidatePostcode(string value)
        {
            if (string.IsNullOrWhiteSpace(value))
            {
                return ValidationResult.RequiredNotPresent;
            }

            if (CurrentCountry == CountryCodeType.US)
            {
                return UsPostcode.IsMatch(value) ? ValidationResult.Ok : ValidationResult.FormatMismatch;
            }

            if (CurrentCountry == CountryCodeType.BR)
            {
                return BrazilPostcode.IsMatch(value) ? ValidationResult.Ok : ValidationResult.FormatMismatch;
            }

            return value.Length > 10 ? ValidationResult.LengthMismatch : ValidationResult.Ok;
        }

        /// <summary>
        /// Brazil's tax id: an 11-digit CPF or a 14-digit CNPJ, punctuation allowed, with valid
        /// check digits. Other countries take no tax id.
        /// </summary>
        public ValidationResult ValidateTaxId(string value)
        {
            if (CurrentCountry != CountryCodeType.BR)
            {
                return ValidationResult.Ok;
            }

            if (string.IsNullOrWhiteSpace(value))
            {
                return ValidationResult.RequiredNotPresent;
            }

            var digits = new string(value.Where(char.IsDigit).ToArray());
            if (digits.Length != 11 && digits.Length != 14)
            {
                return ValidationResult.LengthMismatch;
            }

            var valid = digits.Length == 11 ? CpfCheckDigitsValid(digits) : CnpjCheckDigitsValid(digits);
            return valid ? ValidationResult.Ok : ValidationResult.FormatMismatch;
        }

        private int PostcodeMinimumLength
        {
            get
            {
                if (CurrentCountry == CountryCodeType.US)
                {
                    return 5;
                }

                return CurrentCountry == CountryCodeType.BR ? 8 : 1;
            }
        }

        private static bool CpfCheckDigitsValid(string cpf)
        {
            var first = 0;
            var second = 0;
            for (var i = 0; i < 9; i++)
            {
                first += (cpf[i] - '0') * (10 - i);
                second += (cpf[i] - '0') * (11 - i);
            }

            first = 11 - (first % 11);
            if (first >= 10)
            {
                first = 0;
            }

            second += 2 * first;
            second = 11 - (second % 11);
            if (second >= 10)
            {
                second = 0;
            }

            return first == cpf[9] - '0' && second == cpf[10] - '0';
        }

        private static bool CnpjCheckDigitsValid(string cnpj)
        {
            int[] firstWeights = { 5, 4, 3, 2, 9, 8, 7, 6, 5, 4, 3, 2 };
            int[] secondWeights = { 6, 5, 4, 3, 2, 9, 8, 7, 6, 5, 4, 3, 2 };
            return CnpjDigit(cnpj, firstWeights) == cnpj[12] - '0' && CnpjDigit(cnpj, secondWeights) == cnpj[13] - '0';
        }

        private static int CnpjDigit(string cnpj, int[] weights)
        {
            var sum = 0;
            for (var i = 0; i < weights.Length; i++)
            {
                sum += (cnpj[i] - '0') * weights[i];
            }

            var rest = sum % 11;
            return rest < 2 ? 0 : 11 - rest;
        }
    }
}
