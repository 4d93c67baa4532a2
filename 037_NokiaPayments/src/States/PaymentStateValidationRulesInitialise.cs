using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Nokia.Payments.PaymentService.ServiceModels;

namespace Nokia.Payments.States
{
    /// <summary>
    /// Before a card is added: reads the card context (card rules, stored addresses, address
    /// rules) from the payment service into the validation rules, then shows card entry. A failed
    /// read ends in <see cref="PaymentStateValidationRulesFail"/>, which allows a restart only to a
    /// user who has cards to pay with.
    /// </summary>
    public sealed class PaymentStateValidationRulesInitialise : PaymentStateAddCardBase
    {
        public override string Name
        {
            get { return "PaymentStateValidationRulesInitialise"; }
        }

        public override async Task<IPaymentState> ExecuteAsync()
        {
            var response = await this.PaymentService.InitialiseCardContextAsync().ConfigureAwait(false);

            if (response == null || response.Status != CallState.OK || response.Payload == null)
            {
                var failState = this.PaymentStateFactory.Create<PaymentStateValidationRulesFail>();
                failState.AllowPaymentRestart = this.UserHasExistingCards;
                if (response != null)
                {
                    failState.ServiceErrorTitle = response.ErrorTitle;
                    failState.ServiceErrorText = response.ErrorText;
                }

                return failState;
            }

            this.ValidationRules.Update(response.Payload);

            var addCardState = this.PaymentStateFactory.Create<PaymentStateAddCard>();
            addCardState.UserHasExistingCards = this.UserHasExistingCards;
            addCardState.Addresses = new ObservableCollection<Address>(
                (response.Payload.CardBillingAddresses ?? new PaymentService.XmlData.ContextBillingAddressType[0]).Select(Address.Build));
            return addCardState;
        }
    }
}
