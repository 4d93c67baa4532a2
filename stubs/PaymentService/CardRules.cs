// Stand-in for the payment service: its card and address rules (the small data file cardrules.json).
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.Json;

namespace PaymentService
{
    public sealed class CardRules
    {
        public CardTypeRule[] CardTypes { get; set; }

        public int MaxStoredCards { get; set; }

        public Dictionary<string, CountryRule> Countries { get; set; }

        public static CardRules Load()
        {
            using (var stream = typeof(CardRules).Assembly.GetManifestResourceStream("PaymentService.cardrules.json"))
            {
                return JsonSerializer.Deserialize<CardRules>(stream, new JsonSerializerOptions { PropertyNameCaseInsensitive = true });
            }
        }

        public CardTypeRule TypeOf(string cardNumber)
        {
            return this.CardTypes.FirstOrDefault(t => t.Matches(cardNumber));
        }

        public CountryRule CountryOf(string countryCode)
        {
            CountryRule rule;
            return countryCode != null && this.Countries.TryGetValue(countryCode.ToUpperInvariant(), out rule) ? rule : new CountryRule { States = new string[0] };
        }

        /// <summary>
        /// Luhn check: every second digit from the right doubled, the digit sum divides by 10.
        /// </summary>
        public static bool PassesLuhn(string number)
        {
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

            return sum % 10 == 0;
        }
    }
}
