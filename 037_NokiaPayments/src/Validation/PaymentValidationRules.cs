using System.Collections.Generic;
using System.Linq;
using Nokia.Payments.PaymentService.XmlData;

namespace Nokia.Payments.Validation
{
    /// <summary>
    /// Default rules: no card type is known and no address is required until a card context has
    /// been read with <see cref="Update"/>.
    /// </summary>
    public sealed class PaymentValidationRules : IPaymentValidationRules
    {
        private readonly List<CardValidationRuleset> _rulesets = new List<CardValidationRuleset>();

        public PaymentValidationRules()
        {
            AddressValidation = new AddressValidationRules();
        }

        public AddressValidationRules AddressValidation { get; private set; }

        public CardValidationRuleset CurrentRuleset { get; private set; }

        public bool SelectValidationRuleset(CreditCard card)
        {
            if (card == null || string.IsNullOrEmpty(card.CardNumber))
            {
                return false;
            }

            // The current type is kept while it still matches, so the list order only decides
            // between overlapping issuer patterns when the type changes.
            if (CurrentRuleset != null && CurrentRuleset.MatchesIssuer(card.CardNumber))
            {
                return true;
            }

            var match = _rulesets.FirstOrDefault(r => r.MatchesIssuer(card.CardNumber));
            if (match == null)
            {
                return false;
            }

            CurrentRuleset = match;
            return true;
        }

        public void Update(CardContextResponseType cardContext)
        {
            _rulesets.Clear();
            CurrentRuleset = null;
            if (cardContext.PaymentMethods != null)
            {
                _rulesets.AddRange(cardContext.PaymentMethods.Select(m => new CardValidationRuleset(m)));
            }

            AddressValidation = new AddressValidationRules(cardContext.Configuration);
        }
    }
}
