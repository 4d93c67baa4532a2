using Nokia.Payments.PaymentService.XmlData;

namespace Nokia.Payments.Validation
{
    /// <summary>
    /// The rules a new card and its address are checked against, as the payment service's card
    /// context gives them.
    /// </summary>
    public interface IPaymentValidationRules
    {
        AddressValidationRules AddressValidation { get; }

        /// <summary>
        /// The card type rules picked by the last successful <see cref="SelectValidationRuleset"/>.
        /// </summary>
        CardValidationRuleset CurrentRuleset { get; }

        /// <summary>
        /// Picks the card type rules whose issuer pattern matches the card's number; false when
        /// none matches.
        /// </summary>
        bool SelectValidationRuleset(CreditCard card);

        /// <summary>
        /// Replaces the rules with those of a card context answer.
        /// </summary>
        void Update(CardContextResponseType cardContext);
    }
}
