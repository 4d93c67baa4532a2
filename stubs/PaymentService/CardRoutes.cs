// Stand-in for the payment service: the card API (card context for adding a card, adding a card).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;

namespace PaymentService
{
    /// <summary>
    /// The card context gives the accepted card types with their rules, the account's stored
    /// addresses and the address rules of the caller's country; adding a card checks it against
    /// those rules and stores it (storing a card charges nothing).
    /// </summary>
    public sealed class CardRoutes
    {
        private readonly AccountStore _accounts;
        private readonly CardRules _rules;

        public CardRoutes(AccountStore accounts, CardRules rules)
        {
            this._accounts = accounts;
            this._rules = rules;
        }

        public ServiceAnswer CardContext(ServiceRequest request)
        {
            var root = request.Document.Root;
            var ns = root.Name.Namespace;
            var country = CountryOf(root, ns);
            var countryRule = this._rules.CountryOf(country);
            var account = this._accounts.Get(request.Account);
            lock (account)
            {
                if (account.Cards.Count >= this._rules.MaxStoredCards)
                {
                    return Refusal(ns, "CardContextResponse", "MaxCardCountReached", "too many cards", "Delete a stored card to add a new one.");
                }

                var today = DateTime.UtcNow;
                return ServiceAnswer.Xml(new XElement(
                    ns + "CardContextResponse",
                    new XAttribute("result", "OK"),
                    root.Attribute("requestId") == null ? null : new XAttribute("requestId", (string)root.Attribute("requestId")),
                    ServiceOf(root, ns),
                    new XElement(ns + "PaymentMethods", this._rules.CardTypes.Select(t => PaymentMethod(ns, t))),
                    new XElement(ns + "CardBillingAddresses", account.Addresses.Where(a => a.Country == country).Select(a => BillingAddress(ns, a))),
                    new XElement(
                        ns + "Configuration",
                        new XAttribute("currentMonth", today.Month.ToString("00", CultureInfo.InvariantCulture)),
                        new XAttribute("currentYear", today.Year.ToString(CultureInfo.InvariantCulture)),
                        new XAttribute("billingAddressRequired", countryRule.BillingAddressRequired ? "true" : "false"),
                        new XAttribute("buyerAddressRequired", countryRule.BuyerAddressRequired ? "true" : "false"),
                        country == null ? null : new XAttribute("country", country),
                        new XElement(ns + "States", (countryRule.States ?? new string[0]).Select(s => new XElement(ns + "State", new XAttribute("value", s), new XAttribute("displayName", s)))))));
            }
        }

        public ServiceAnswer AddCard(ServiceRequest request)
        {
            var root = request.Document.Root;
            var ns = root.Name.Namespace;
            var card = root.Element(ns + "Card");
            if (card == null)
            {
                return Refusal(ns, "AddCardResponse", "Fail", "card not added", "The request holds no card.");
            }

            var country = CountryOf(root, ns);
            var countryRule = this._rules.CountryOf(country);
            var cardErrors = new List<XElement>();
            var addressErrors = new List<XElement>();
            var number = (string)card.Attribute("cardNumber") ?? string.Empty;
            var type = this._rules.TypeOf(number);
            if (type == null || !type.Lengths.Contains(number.Length) || !number.All(char.IsDigit) || !CardRules.PassesLuhn(number))
            {
                cardErrors.Add(Error(ns, "CardError", "cardNumber", "Invalid"));
            }
            else if (!string.Equals((string)card.Attribute("type"), type.Type, StringComparison.OrdinalIgnoreCase))
            {
                cardErrors.Add(Error(ns, "CardError", "type", "Invalid"));
            }

            if (string.IsNullOrWhiteSpace((string)card.Attribute("cardHolderName")))
            {
                cardErrors.Add(Error(ns, "CardError", "cardHolderName", "Required"));
            }

            var expiry = ExpiryOf(card);
            if (expiry == null)
            {
                cardErrors.Add(Error(ns, "CardError", "expirationMonth", "Invalid"));
            }
            else if (expiry.Value < DateTime.UtcNow.Date)
            {
                cardErrors.Add(Error(ns, "CardError", "expirationYear", "Expired"));
            }

            var csc = (string)card.Attribute("csc") ?? string.Empty;
            if (type != null && (csc.Length != type.CscLength || !csc.All(char.IsDigit)))
            {
                cardErrors.Add(Error(ns, "CardError", "csc", "Invalid"));
            }

            var account = this._accounts.Get(request.Account);
            lock (account)
            {
                var address = this.CheckAddress(card, ns, country, countryRule, account, addressErrors);
                if (cardErrors.Count > 0 || addressErrors.Count > 0)
                {
                    return ServiceAnswer.Xml(new XElement(
                        ns + "AddCardResponse",
                        new XAttribute("result", "Fail"),
                        new XAttribute("errorTitle", "card not added"),
                        new XAttribute("errorText", "Check the card details and try again."),
                        cardErrors.Count == 0 ? null : new XElement(ns + "CardErrors", cardErrors),
                        addressErrors.Count == 0 ? null : new XElement(ns + "AddressErrors", addressErrors)));
                }

                if (account.Cards.Count >= this._rules.MaxStoredCards)
                {
                    return Refusal(ns, "AddCardResponse", "MaxCardCountReached", "too many cards", "Delete a stored card to add a new one.");
                }

                if (address != null && address.Id == null)
                {
                    address.Id = this._accounts.NewId("address");
                    account.Addresses.Add(address);
                }

                var nickName = (string)card.Attribute("nickName");
                account.Cards.Add(new StoredCard
                {
                    Id = this._accounts.NewId("card"),
                    Type = type.Type,
                    NickName = string.IsNullOrWhiteSpace(nickName) ? type.DisplayName : nickName,
                    Detail = "**** " + number.Substring(number.Length - 4),
                    ExpirationDate = expiry.Value,
                    UserPreferred = account.Cards.Count == 0,
                    CscLength = type.CscLength,
                    AddressId = address == null ? null : address.Id
                });
                return ServiceAnswer.Xml(new XElement(ns + "AddCardResponse", new XAttribute("result", "OK")));
            }
        }

        /// <summary>
        /// The address sent with the card (a stored address by reference, a new billing address,
        /// or a buyer address with a tax id), checked against the country's rules.
        /// </summary>
        private StoredAddress CheckAddress(XElement card, XNamespace ns, string country, CountryRule rule, PaymentAccount account, List<XElement> errors)
        {
            var reference = card.Element(ns + "CardBillingAddressReference");
            if (reference != null)
            {
                var stored = account.Addresses.FirstOrDefault(a => a.Id == (string)reference.Attribute("id"));
                if (stored == null)
                {
                    errors.Add(Error(ns, "AddressError", "addressId", "Invalid"));
                }

                return stored;
            }

            var element = card.Element(ns + "CardBillingAddress") ?? card.Element(ns + "BuyerAddress");
            if (element == null)
            {
                if (rule.BillingAddressRequired || rule.BuyerAddressRequired)
                {
                    errors.Add(Error(ns, "AddressError", "line1", "Required"));
                }

                return null;
            }

            var address = new StoredAddress
            {
                Line1 = (string)element.Attribute("line1"),
                Line2 = (string)element.Attribute("line2"),
                City = (string)element.Attribute("city"),
                State = (string)element.Attribute("state"),
                PostCode = (string)element.Attribute("postCode"),
                Country = (string)element.Attribute("country") ?? country
            };
            if (string.IsNullOrWhiteSpace(address.Line1))
            {
                errors.Add(Error(ns, "AddressError", "line1", "Required"));
            }

            if (string.IsNullOrWhiteSpace(address.City))
            {
                errors.Add(Error(ns, "AddressError", "city", "Required"));
            }

            if (rule.PostCodePattern != null && !Regex.IsMatch(address.PostCode ?? string.Empty, rule.PostCodePattern))
            {
                errors.Add(Error(ns, "AddressError", "postCode", "Invalid"));
            }

            if (rule.States != null && rule.States.Length > 0 && !rule.States.Contains(address.State))
            {
                errors.Add(Error(ns, "AddressError", "state", "Invalid"));
            }

            if (element.Name.LocalName == "BuyerAddress" && rule.BuyerAddressRequired)
            {
                var digits = new string(((string)element.Attribute("taxId") ?? string.Empty).Where(char.IsDigit).ToArray());
                if (digits.Length != 11 && digits.Length != 14)
                {
                    errors.Add(Error(ns, "AddressError", "taxId", "Invalid"));
                }
            }

            return address;
        }

        private static DateTime? ExpiryOf(XElement card)
        {
            int month;
            int year;
            if (!int.TryParse((string)card.Attribute("expirationMonth"), NumberStyles.Integer, CultureInfo.InvariantCulture, out month)
                || !int.TryParse((string)card.Attribute("expirationYear"), NumberStyles.Integer, CultureInfo.InvariantCulture, out year)
                || month < 1 || month > 12 || year < 1 || year > 9999)
            {
                return null;
            }

            return new DateTime(year, month, DateTime.DaysInMonth(year, month));
        }

        private static string CountryOf(XElement root, XNamespace ns)
        {
            var locale = root.Element(ns + "Locale");
            var country = locale == null ? null : (string)locale.Attribute("country");
            return string.IsNullOrEmpty(country) ? null : country.ToUpperInvariant();
        }

        private static XElement ServiceOf(XElement root, XNamespace ns)
        {
            var service = root.Element(ns + "Service");
            return new XElement(ns + "Service", new XAttribute("id", service == null ? string.Empty : (string)service.Attribute("id") ?? string.Empty));
        }

        private static XElement PaymentMethod(XNamespace ns, CardTypeRule type)
        {
            return new XElement(
                ns + "PaymentMethod",
                new XAttribute("displayName", type.DisplayName),
                new XAttribute("type", type.Type),
                new XElement(
                    ns + "Validation",
                    new XAttribute("cardNoLen", type.LengthPattern),
                    new XAttribute("issuerMatch", type.IssuerMatch),
                    new XAttribute("validationMode", "Luhn"),
                    new XElement(ns + "CardNo", new XAttribute("min", type.Lengths.Min()), new XAttribute("max", type.Lengths.Max()))),
                new XElement(
                    ns + "Required",
                    new XAttribute("cardHolderName", "true"),
                    new XAttribute("expirationDate", "true"),
                    new XElement(ns + "Csc", new XAttribute("min", type.CscLength), new XAttribute("max", type.CscLength), new XAttribute("loc", type.CscLocation))));
        }

        private static XElement BillingAddress(XNamespace ns, StoredAddress address)
        {
            return new XElement(
                ns + "BillingAddress",
                new XAttribute("addressId", address.Id),
                new XAttribute("line1", address.Line1 ?? string.Empty),
                address.Line2 == null ? null : new XAttribute("line2", address.Line2),
                new XAttribute("city", address.City ?? string.Empty),
                new XAttribute("state", address.State ?? string.Empty),
                new XAttribute("postCode", address.PostCode ?? string.Empty),
                new XAttribute("country", address.Country ?? string.Empty));
        }

        private static XElement Error(XNamespace ns, string kind, string id, string code)
        {
            return new XElement(ns + kind, new XAttribute("id", id), new XAttribute("code", code));
        }

        private static ServiceAnswer Refusal(XNamespace ns, string answerName, string result, string title, string text)
        {
            return ServiceAnswer.Xml(new XElement(
                ns + answerName,
                new XAttribute("result", result),
                new XAttribute("errorTitle", title),
                new XAttribute("errorText", text)));
        }
    }
}
