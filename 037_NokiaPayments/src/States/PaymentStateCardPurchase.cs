/*
 * Starts a payment session and chooses the next state from the cards the user has stored. A non-OK
 * session response leads to the generic failure state. If no usable credit card is found, the next
 * state is validation-rule initialisation, marked as having no existing cards. Otherwise each card
 * is copied into a new card-list state. Cards come from enabled stored credit-card instruments and
 * take their validation rules from the payment method of the same type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Nokia.Payments.PaymentService.ServiceModels;
using Nokia.Payments.PaymentService.XmlData;
using Nokia.Payments.Validation;

namespace Nokia.Payments.States
{
    /// <summary>
    /// A card payment has been requested; loads the user's stored cards.
    /// </summary>
    public sealed class PaymentStateCardPurchase : PaymentStateBase
    {
        public override string Name
        {
            get { return "PaymentStateCardPurchase"; }
        }

        public async override Task<IPaymentState> ExecuteAsync()
        {
            IServiceResponse<PurchaseInformationResponseType> response = await this.PaymentService.StartPaymentSessionAsync();

            if (response.Status != CallState.OK)
            {
                // Generic error case
                return this.PaymentStateFactory.Create<PaymentStateGenericFailure>();
            }

            IList<IPaymentInstrument> creditCards = this.ExtractCardsFromResponse(response);

            // Zero cards covers an empty wallet, credit cards not being an accepted method, and
            // every stored credit card being disabled.
            if (creditCards == null || creditCards.Count == 0)
            {
                PaymentStateValidationRulesInitialise validationRulesInitialiseState = this.PaymentStateFactory.Create<PaymentStateValidationRulesInitialise>();
                validationRulesInitialiseState.UserHasExistingCards = false;
                return validationRulesInitialiseState;
            }

            PaymentStateCardList paymentStateCardList = this.PaymentStateFactory.Create<PaymentStateCardList>();
            foreach (IPaymentInstrument creditCard in creditCards)
            {
                paymentStateCardList.Cards.Add(creditCard);
            }
            return paymentStateCardList;
        }

        /// <summary>
        /// Extracts the credit cards from the startup response.
        /// </summary>
        /// <param name="response">The response.</param>
        private IList<IPaymentInstrument> ExtractCardsFromResponse(IServiceResponse<PurchaseInformationResponseType> response)
        {
            List<IPaymentInstrument> cardList = new List<IPaymentInstrument>();

            // All three must hold: a stored instrument exists, credit card is an offered payment
            // method, and a stored instrument is a credit card. Otherwise the empty list is
            // returned.
            if (response.Payload.StoredInstruments.Any() == true
                && response.Payload.PaymentMethodInformations.Any(x => x.category == PaymentMethodCategoryType2.CreditCard) == true
                && response.Payload.StoredInstruments.Any(x => x.category == PaymentMethodCategoryType2.CreditCard) == true)
            {
                // Disabled cards are skipped, so the list can still end up empty if every stored
                // credit card is disabled.
                foreach (var storedInstrument in response.Payload.StoredInstruments.Where(x => x.category == PaymentMethodCategoryType2.CreditCard && x.disabled == false))
                {
                    var card = CreditCard.Build(storedInstrument);

                    // SingleOrDefault throws if two payment methods share this type. If none
                    // matches, the card keeps no validation rules.
                    var paymentMethod = response.Payload.PaymentMethodInformations.SingleOrDefault(x => x.type == storedInstrument.type);

                    if (paymentMethod != null
                        && paymentMethod.Transaction != null
                        && paymentMethod.Transaction.Validation != null)
                    {
                        card.ValidationRules = new CardValidationRuleset(paymentMethod.Transaction.Validation);
                    }

                    cardList.Add(card);
                }

                this.ApplyCardDefaulting(cardList);
            }

            return cardList;
        }

        /// <summary>
        /// Applys the card defaulting.
        /// </summary>
        /// <param name="creditCards">The credit cards.</param>
        private void ApplyCardDefaulting(List<IPaymentInstrument> creditCards)
        {
            // For example, a single card with Default false becomes the default. Two cards with no
            // default are left unchanged, so the user has to pick one.
            if (!creditCards.Any(x => ((CreditCard)x).Default) && creditCards.Count() == 1)
            {
                ((CreditCard)creditCards[0]).Default = true;
            }
        }
    }
}
