namespace Nokia.OPE.OpeUI.Models
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Text.RegularExpressions;
    using Nokia.OPE.OpeLib.General;
    using Nokia.OPE.OpeLib.Models.DataTypes.AddCard;
    using Nokia.OPE.OpeUI.General;

    /// <summary>
    /// Represents a APC card
    /// </summary>
    public class ApcCard
    {             
        /// <summary>
        /// Allows 0 to 50 characters from a blacklist of symbols; the empty case is rejected
        /// separately in CardHolderNameValid, so an empty name never passes.
        /// </summary>
        private static readonly Regex HolderName = new Regex("^[^<>\\|;:_\\*\\^¨~§!@´#£$¤%&{}()\\[\\]=?+《》¡¿\\\"€¥\\/₹„«»“”\\\\]{0,50}$");
        /// <summary>
        /// Same blacklist idea as HolderName, but up to 100 characters and it also rejects dots,
        /// commas and apostrophes; underscore is allowed here while the holder name pattern rejects
        /// it.
        /// </summary>
        private static readonly Regex NickName = new Regex("^[^<>\\|;:\\*\\^¨~§!@´`#£$¤%&{}()\\[\\]=?+\\∕《》¡¿\"€\\/¥₹„`.,''«»“”\\\\]{0,100}$");

        /// <summary>
        /// Starts with empty address objects and an empty list so the validators and ToCard can
        /// read them without null checks.
        /// </summary>
        public ApcCard()
        {
            this.BuyerAddress = new BuyerAddress();
            this.CardBillingAddress = new BillingAddress();
            this.BillingAddresses = new List<BillingAddress>();
        }

        /// <summary>
        /// Gets the billing addresses.
        /// </summary>
        /// <value>The billing addresses.</value>
        public IList<BillingAddress> BillingAddresses
        {
            get;
            private set;
        }
        
        /// <summary>
        /// Gets the buyer address.
        /// </summary>
        /// <value>The buyer address.</value>
        public BuyerAddress BuyerAddress
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets or sets the card billing address.
        /// </summary>
        /// <value>The card billing address.</value>
        public BillingAddress CardBillingAddress
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the name of the card holder.
        /// </summary>
        /// <value>The name of the card holder.</value>
        public string CardHolderName
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the card number.
        /// </summary>
        /// <value>The card number.</value>
        public string CardNumber
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the country code.
        /// </summary>
        /// <value>The country code.</value>
        public CountryCode? CountryCode
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the CPF.
        /// </summary>
        /// <value>The CPF.</value>
        public string Cpf
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the CSC.
        /// </summary>
        /// <value>The CSC.</value>
        public string Csc
        {
            get;
            set;
        }

        /// <summary>
        /// Gets the name of the display.
        /// </summary>
        /// <value>The name of the display.</value>
        public string DisplayName
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets or sets the expiry.
        /// </summary>
        /// <value>The expiry.</value>
        public string Expiry
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the issue code.
        /// </summary>
        /// <value>The issue code.</value>
        public string IssueCode
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the nickname.
        /// </summary>
        /// <value>The nickname.</value>
        public string Nickname
        {
            get;
            set;
        }

        /// <summary>
        /// Gets the payment method.
        /// </summary>
        /// <value>The payment method.</value>
        public PaymentMethod PaymentMethod
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets or sets the start date.
        /// </summary>
        /// <value>The start date.</value>
        public string StartDate
        {
            get;
            set;
        }

        /// <summary>
        /// Checks if the postcode of the selected address, if any, matches the one selected
        /// </summary>
        /// <returns>
        /// True if the address matches the postcode, false otherwise
        /// </returns>
        public bool AddressPostCodeMatched()
        {
            if (this.CountryCode.HasValue)
            {
                // The extra HasValue test is redundant inside the outer check; Brazil checks the
                // buyer address and the United States checks the card billing address.
                if (this.CountryCode == OpeLib.General.CountryCode.Brazil && this.CountryCode.HasValue)
                {
                    return this.BuyerAddress.PostCodeMatched();                    
                }                
                else if (this.CountryCode == OpeLib.General.CountryCode.UnitedStates && this.CountryCode.HasValue)
                {
                    return this.CardBillingAddress.PostCodeMatched();
                }
            }

            // Any country other than Brazil or the United States, and an unset country, count as
            // matched.
            return true;
        }

        /// <summary>
        /// Checks if the address is valid taking in account the selected country
        /// </summary>
        /// <returns>True if the addres is valid, false otherwise</returns>
        public bool AddressValid()
        {
            if (this.CountryCode.HasValue)
            {
                if (this.CountryCode.Value == OpeLib.General.CountryCode.Brazil)
                {
                    return this.BuyerAddress.Valid();
                }
                else if (this.CountryCode.Value == OpeLib.General.CountryCode.UnitedStates)
                {
                    // For the United States a selected saved billing address is enough; the typed
                    // card billing address is only validated when none is selected.
                    return (from x in this.BillingAddresses
                        where x.IsSelected
                        select x).Any() || this.CardBillingAddress.Valid();
                }
            }

            // Countries without an address rule, and an unset country, always pass.
            return true;
        }

        /// <summary>
        /// Checks if the card holder name is valid
        /// </summary>
        /// <returns>True if the name is valid, false otherwise</returns>
        public bool CardHolderNameValid()
        {
            return !string.IsNullOrEmpty(this.CardHolderName) && HolderName.IsMatch(this.CardHolderName);
        }

        /// <summary>
        /// Checks if the card number is matched by the payment method
        /// </summary>
        /// <param name="paymentMethods">Payment methods to check the number against</param>
        /// <returns>True if number matched, false otherwise.</returns>
        public bool CardNumberMatched(PaymentMethods paymentMethods)
        {
            // support if the user starts entering digits from the middle of number
            if (string.IsNullOrEmpty(this.CardNumber))
            {
                // An empty number is reported as matched so that typing can start without an error
                // being shown.
                return true;
            }

            // number was valid, last key press was backspace, so we don't refetch a new card type
            if (this.PaymentMethod != null)
            {
                // Re-checks the already detected issuer first, so deleting digits keeps the
                // current card type and its entered fields.
                Regex checkIssuerRegex = new Regex(this.PaymentMethod.Validation.IssuerMatch);

                if (checkIssuerRegex.IsMatch(this.CardNumber))
                {
                    return true;
                }
            }

            if (paymentMethods != null)
            {
                // The first payment method whose issuer pattern matches wins, so the list order
                // decides between overlapping patterns.
                foreach (PaymentMethod paymentMethod in paymentMethods.PaymentMethodList)
                {
                    Regex checkIssuerRegex = new Regex(paymentMethod.Validation.IssuerMatch);

                    if (checkIssuerRegex.IsMatch(this.CardNumber))
                    {
                        this.DisplayName = paymentMethod.DisplayName;
                        this.PaymentMethod = paymentMethod;
                        return true;
                    }
                }
            }

            // When no issuer matches, the detected type and every field that depends on it are
            // cleared, so stale dates or codes never carry over to another card type.
            this.DisplayName = null;
            this.PaymentMethod = null;
            this.StartDate = string.Empty;
            this.Expiry = string.Empty;
            this.Csc = string.Empty;
            // Up to four digits may be too few to identify an issuer, so these still count as
            // matched; five or more unmatched digits are a mismatch.
            this.IssueCode = string.Empty;

            // support when the card number is less than 5 characters long
            return this.CardNumber.Length < 5;
        }

        /// <summary>
        /// Checks whether the card number is valid or not for the card type
        /// </summary>
        /// <param name="checkMinLength">Flag to indicate whether to check if the length is greater than minimum length</param>
        /// <returns>True if is valid, false otherwise.</returns>
        public bool CardNumberValid(bool checkMinLength)
        {
            if (string.IsNullOrEmpty(this.CardNumber))
            {
                return false;
            }

            if (this.PaymentMethod != null)
            {
                // too long
                if (this.CardNumber.Length > this.PaymentMethod.Validation.CardNo.Max)
                {
                    return false;
                }

                // if a maximum is reached make the LUHN check
                if (this.CardNumber.Length == this.PaymentMethod.Validation.CardNo.Max
                  && !LuhnCheck(this.CardNumber, this.PaymentMethod.Validation.ValidationMode))
                {
                    return false;
                }

                // too short
                if (checkMinLength && !ValidateCardNumber(this.CardNumber, this.PaymentMethod.Validation.CardNoLen))
                {
                    return false;
                }
            }

            // the card is valid, unless we say differently
            return true;
        }

        /// <summary>
        /// Checks whether the CPF is valid.
        /// </summary>
        /// <param name="checkMinLength">if set to <c>true</c> [check min length].</param>
        /// <returns>True if valid; false otherwise</returns>
        public bool CpfValid(bool checkMinLength)
        {
            if (this.CountryCode.HasValue)
            {
                // The tax id is only required for Brazil; every other country, and an unset one,
                // always passes.
                if (this.CountryCode.Value == OpeLib.General.CountryCode.Brazil)
                {
                    if (string.IsNullOrEmpty(this.Cpf))
                    {
                        return false;
                    }

                    // Separators are stripped first, so "123.456.789-09" is checked as the 11
                    // digits 12345678909.
                    string cpfDigits = this.Cpf.GetDigitsOnly();

                    // The check digits are only tested once all 11 digits are present; partial
                    // input passes unless the minimum length is enforced.
                    if (cpfDigits.Length == 11 && !CpfCheck(cpfDigits))
                    {
                        return false;
                    }

                    if (checkMinLength && cpfDigits.Length < 11)
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Checks whether the csc is valid or not for the card type
        /// </summary>
        /// <param name="checkMinLength">Flag used to indicate whether to check the minimum length</param>
        /// <returns>True if the csc is valid, false otherwise.</returns>
        public bool CscValid(bool checkMinLength)
        {
            // no card type set
            if (this.PaymentMethod == null)
            {
                // Without a detected card type there are no length limits to test against, so the
                // code is accepted.
                return true;
            }

            // empty
            if (string.IsNullOrEmpty(this.Csc))
            {
                return false;
            }

            // too long
            if (this.PaymentMethod.Required.Csc.Max.HasValue)
            {
                if (this.Csc.Length > this.PaymentMethod.Required.Csc.Max.Value)
                {
                    return false;
                }
            }

            // too short
            if (checkMinLength)
            {
                if (this.PaymentMethod.Required.Csc.Min.HasValue)
                {
                    if (this.Csc.Length < this.PaymentMethod.Required.Csc.Min.Value)
                    {
                        return false;
                    }
                }
            }

            // the csc is valid, unless we say differently
            return true;
        }

        /// <summary>
        /// Checks if the expiry date is a future date
        /// </summary>
        /// <returns>True if the expiry date is valid, false otherwise.</returns>
        public bool ExpiryDateIsInFuture()
        {
            // need minimum length
            if (this.ExpiryDateValid(true))
            {
                int expiryMonth = int.Parse(this.Expiry.Substring(0, 2));
                // Two-digit years are read as 20YY, so "0925" becomes September 2025.
                int expiryYear = int.Parse(this.Expiry.Substring(2, 2)) + 2000;

                int currentYear,
                    currentMonth;

                currentYear = DateTime.Now.Year;
                currentMonth = DateTime.Now.Month;

                // The current month counts as expired: a card ending this month is rejected.
                if (expiryYear < currentYear || (expiryYear == currentYear && expiryMonth <= currentMonth))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Checks if the expiry date has a valid format
        /// </summary>
        /// <param name="checkMinLength">Indicates whether to check for minimum length</param>
        /// <returns>True if the expiry date is in a valid format, false otherwise.</returns>
        public bool ExpiryDateValid(bool checkMinLength)
        {
            return ValidDate(this.Expiry, checkMinLength);
        }
           
        /// <summary>
        /// Checks whether the issue code is valid
        /// </summary>
        /// <param name="checkMinLength">Indicates whether to check for minimum length</param>
        /// <returns>True if the issue code is valid, false otherwise.</returns>
        public bool IssueCodeValid(bool checkMinLength)
        {
            // issue number is not required
            if (this.PaymentMethod == null || !this.PaymentMethod.Type.RequiresStartDate())
            {
                return true;
            }

            if (string.IsNullOrEmpty(this.IssueCode))
            {
                return false;
            }

            // too long
            if (this.PaymentMethod.Required.IssueNo.Max.HasValue)
            {
                if (this.IssueCode.Length > this.PaymentMethod.Required.IssueNo.Max.Value)
                {
                    return false;
                }
            }

            // too short
            if (checkMinLength)
            {
                if (this.PaymentMethod.Required.IssueNo.Min.HasValue)
                {
                    if (this.IssueCode.Length < this.PaymentMethod.Required.IssueNo.Min.Value)
                    {
                        return false;
                    }
                }
            }

            // the issue code is valid, unless we say differently
            return true;
        }

        /// <summary>
        /// Checks if the nick name is valid.
        /// </summary>
        /// <returns>True if the nick name is valid, false otherwise</returns>
        public bool NicknameValid()
        {
            // A nickname is mandatory; an empty one never passes.
            return !string.IsNullOrEmpty(this.Nickname) && NickName.IsMatch(this.Nickname);
        }

        /// <summary>
        /// Populates the billing addresses.
        /// </summary>
        /// <param name="addresses">The addresses.</param>
        public void PopulateBillingAddresses(IList<BillingAddress> addresses)
        {
            // Clears first so repeated calls replace the list rather than append to it.
            this.BillingAddresses.Clear();
            if (addresses != null && addresses.Any())
            {
                // At most the first three addresses are kept, in the given order.
                int addressCount = Math.Min(addresses.Count, 3);
                for (int i = 0; i < addressCount; i++)
                {
                    this.BillingAddresses.Add(addresses[i]);
                }

                // slecect the first address
                this.BillingAddresses[0].IsSelected = true;
            }
        }

        /// <summary>
        /// Populates the buyer address.
        /// </summary>
        /// <param name="address">The address.</param>
        public void PopulateBuyerAddress(BuyerAddress address)
        {
            if (address != null)
            {
                // Copies the fields into a new object, so later edits on this card do not change
                // the caller's address.
                this.BuyerAddress = new BuyerAddress()
                {
                    Line1 = address.Line1,
                    Line2 = address.Line2,
                    City = address.City,
                    State = address.State,
                    PostCode = address.PostCode,
                    Country = address.Country
                };

                // The tax id comes from the address and is kept separately as Cpf for validation.
                this.Cpf = address.TaxId;
            }
        }

        /// <summary>
        /// Checks if the start date is in past
        /// </summary>
        /// <returns>True if the start date is in the past, false otherwise</returns>
        public bool StartDateIsInPast()
        {
            // Without a card type no start date is required, so it passes.
            if (this.PaymentMethod == null)
            {
                return true;
            }

            // Only complete dates for types that need a start date are compared; partial input
            // passes.
            if (this.PaymentMethod.Type.RequiresStartDate() && this.StartDateValid(true))
            {
                int startMonth = int.Parse(this.StartDate.Substring(0, 2));
                int startYear = int.Parse(this.StartDate.Substring(2, 2)) + 2000;

                int currentYear,
                    currentMonth;

                currentYear = DateTime.Now.Year;
                currentMonth = DateTime.Now.Month;

                // The current month counts as already started: a start date equal to this month is
                // accepted.
                if (startYear > currentYear || (startYear == currentYear && startMonth > currentMonth))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Checks if the start date is valid
        /// </summary>
        /// <param name="checkMinLength">If false, the last 0 in start date is acceptable, which is allowed for intermediary checks only</param>
        /// <returns>True if the start date has the proper format, false otherwise.</returns>
        public bool StartDateValid(bool checkMinLength)
        {
            // start date is only checked when required
            if (this.PaymentMethod != null && this.PaymentMethod.Type.RequiresStartDate())
            {
                return ValidDate(this.StartDate, checkMinLength);
            }

            return true;
        }

        /// <summary>
        /// Builds the payment request from the entered data. Returns null unless Valid passes,
        /// which also guarantees a non-null PaymentMethod and four-character dates for the
        /// substrings below.
        /// </summary>
        public Card ToCard()
        {
            if (!this.Valid())
            {
                return null;
            }

            Card card = new Card
            {
                CardHolderName = this.CardHolderName,
                CardNumber = this.CardNumber,
                ExpirationMonth = this.Expiry.Substring(0, 2),
                ExpirationYear = "20" + this.Expiry.Substring(2, 2),
                CSC = this.Csc,                
                NickName = this.Nickname,                
            };

            if (this.PaymentMethod.Type.RequiresStartDate())
            {
                card.StartMonth = this.StartDate.Substring(0, 2);
                card.StartYear = "20" + this.StartDate.Substring(2, 2);
                card.IssueNo = this.IssueCode;
            }

            if (this.PaymentMethod.Type.HasValue)
            {
                card.Type = this.PaymentMethod.Type.Value;
            }

            if (this.CountryCode.HasValue)
            {
                switch (this.CountryCode.Value)
                {
                    case OpeLib.General.CountryCode.Brazil:
                        // A multi-line first address line is split at the first carriage return:
                        // "Rua A\rApto 2" becomes Line1 "Rua A" and Line2 "Apto 2". With no break,
                        // or a break at position 0, the whole text stays in Line1 and Line2 is
                        // null.
                        int firstLineBreakIndex = this.BuyerAddress.Line1.IndexOf('\r');
                        int line1length = this.BuyerAddress.Line1.Length;

                        card.BuyerAddress = new BuyerAddress()
                        {
                            TaxId = this.Cpf,
                            Line1 = (firstLineBreakIndex > 0) ? this.BuyerAddress.Line1.Substring(0, firstLineBreakIndex) : this.BuyerAddress.Line1.Substring(0, line1length),
                            Line2 = (firstLineBreakIndex < line1length - 1 && firstLineBreakIndex > 0) ? this.BuyerAddress.Line1.Substring(firstLineBreakIndex + 1) : null,
                            City = this.BuyerAddress.City,
                            State = this.BuyerAddress.State,
                            Country = this.CountryCode,
                            PostCode = this.BuyerAddress.PostCode
                        };

                        break;
                    case OpeLib.General.CountryCode.UnitedStates:

                        // A selected saved address is sent by id only; otherwise the typed billing
                        // address is sent in full, split the same way as the buyer address.
                        var billingAddress = (from x in this.BillingAddresses
                                              where x.IsSelected
                                              select x).FirstOrDefault();
                        if (billingAddress != null)
                        {
                            card.CardBillingAddressReference = new BillingAddressIdentifier { Id = billingAddress.AddressId };
                        }
                        else
                        {
                            firstLineBreakIndex = this.CardBillingAddress.Line1.IndexOf('\r');
                            line1length = this.CardBillingAddress.Line1.Length;

                            card.CardBillingAddress = new BillingAddress
                            {
                                Line1 = (firstLineBreakIndex > 0) ? this.CardBillingAddress.Line1.Substring(0, firstLineBreakIndex) : this.CardBillingAddress.Line1.Substring(0, line1length),
                                Line2 = (firstLineBreakIndex < line1length - 1 && firstLineBreakIndex > 0) ? this.CardBillingAddress.Line1.Substring(firstLineBreakIndex + 1) : null,
                                City = this.CardBillingAddress.City,
                                State = this.CardBillingAddress.State,
                                Country = this.CountryCode,                                
                                PostCode = this.CardBillingAddress.PostCode
                            };
                        }

                        break;
                }
            }

            return card;
        }

        /// <summary>
        /// Check if the card is entirely valid
        /// </summary>
        /// <returns>True if card is valid, false otherwise</returns>
        public bool Valid()
        {
            // Short-circuit order matters: the PaymentMethod null check must come before the
            // checks that read its rules, and ExpiryDateIsInFuture relies on ExpiryDateValid
            // having already required four characters.
            return this.CardHolderNameValid()
                && this.CardNumberValid(true)
                && this.PaymentMethod != null
                && this.StartDateValid(true)
                && this.StartDateIsInPast()
                && this.ExpiryDateValid(true)
                && this.ExpiryDateIsInFuture()
                && this.CscValid(true)
                && this.NicknameValid()
                && this.IssueCodeValid(true)
                && this.CpfValid(true)
                && this.AddressValid();
        }

        /// <summary>
        /// CPFs the check.
        /// </summary>
        /// <param name="cpf">The CPF.</param>
        /// <returns>True if the check is performed successfully, false otherwise.</returns>
        private static bool CpfCheck(string cpf)
        {
            // The two check digits are worked out from the first nine digits: the first uses
            // weights 10 down to 2, the second uses 11 down to 3 and then adds twice the first
            // check digit.
            int firstSum = 0;
            int secondSum = 0;

            for (int i = 0; i < 9; ++i)
            {
                firstSum += int.Parse(cpf.Substring(i, 1)) * (10 - i);
                secondSum += int.Parse(cpf.Substring(i, 1)) * (11 - i);
            }

            // A remainder giving 10 or 11 maps to a check digit of 0.
            firstSum = 11 - (firstSum % 11);
            if (firstSum >= 10)
            {
                firstSum = 0;
            }

            secondSum += 2 * firstSum;
            secondSum = 11 - (secondSum % 11);
            if (secondSum >= 10)
            {
                secondSum = 0;
            }

            // Expects an 11-character all-digit string; any other character makes int.Parse throw.
            return firstSum == int.Parse(cpf.Substring(9, 1)) && secondSum == int.Parse(cpf.Substring(10, 1));
        }

        /// <summary>
        /// The Luhn check algorithm. Performs the Luhn check for the CDN number with the given validation mode
        /// </summary>
        /// <param name="number">The number</param>
        /// <param name="mode">The validation mode</param>
        /// <returns>True if the check was performed successfully, false otherwise.</returns>
        private static bool LuhnCheck(string number, CardValidationMode? mode)
        {
            // Modes other than Luhn skip the test entirely; no mode at all falls through to
            // the standard mod 10 test.
            if (mode.HasValue && mode != CardValidationMode.Luhn)
            {
                return true;
            }

            // Reversed so that every second digit counting from the right is the one doubled.
            char[] thenumber = number.ToCharArray();
            Array.Reverse(thenumber, 0, number.Length);

            bool isodd = false;
            int sum = 0;
            for (int i = 0; i < number.Length; i++)
            {
                int digit = int.Parse(thenumber[i].ToString(CultureInfo.InvariantCulture));
                if (isodd)
                {
                    digit *= 2;
                    // Doubling a digit above 4 gives two digits whose sum equals the value minus
                    // 9, for example 8 becomes 16 and then 7.
                    if (digit > 9)
                    {
                        digit -= 9;
                    }
                }

                isodd = !isodd;

                sum += digit;
            }

            // Luhn5 uses the same digit sum but only needs it to be divisible by 5 instead of
            // by 10.
            if (mode == CardValidationMode.Luhn5)
            {
                return sum % 5 == 0;
            }

            return sum % 10 == 0;
        }

        /// <summary>
        /// Valid dates the specified date.
        /// </summary>
        /// <param name="date">The date.</param>
        /// <param name="checkMinLength">if set to <c>true</c> [check min length].</param>
        /// <returns>True if the date has the proper format, false otherwise.</returns>
        private static bool ValidDate(string date, bool checkMinLength)
        {
            if (string.IsNullOrEmpty(date))
            {
                return false;
            }

            // The month is checked once two characters are entered, so "13" fails while the value
            // is still being typed; a non-digit makes int.Parse throw.
            if (date.Length >= 2)
            {
                int month = int.Parse(date.Substring(0, 2));
                if (month < 1 || month > 12)
                {
                    return false;
                }
            }

            // A full date must be exactly MMYY, four characters.
            if (checkMinLength && date.Length != 4)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Validates the card number.
        /// </summary>
        /// <param name="number">The number.</param>
        /// <param name="regExp">The reg exp.</param>
        /// <returns>True if the check is performed successfully, false otherwise.</returns>
        private static bool ValidateCardNumber(string number, string regExp)
        {
            // Builds a new regex from the server-supplied pattern on each call.
            Regex checkLen = new Regex(regExp);

            return checkLen.IsMatch(number);
        }
    }
}
