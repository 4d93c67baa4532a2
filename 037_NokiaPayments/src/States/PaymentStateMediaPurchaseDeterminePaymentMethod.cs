using System.Threading.Tasks;

namespace Nokia.Payments.States
{
    /// <summary>
    /// Using Now! methods, determine if the user has a credit balance which meets the purchase cost
    /// of this item. If it doesn't, proceed to card purchase, else proceed to confirm credit purchase.
    /// </summary>
    public class PaymentStateMediaPurchaseDeterminePaymentMethod
        : PaymentStateBase
    {
        public override string Name
        {
            get { return "PaymentStateMediaPurchaseDeterminePaymentMethod"; }
        }

        public async override Task<IPaymentState> ExecuteAsync()
        {
            // request the users latest subscription. external api errors will be caught upstream and handled by the pay
            // error manager.
            var response =
                await
                    MusicClientFactory.Create().GetUserSubscriptionsAsync(AccountResponse.UserId).ConfigureAwait(false);

            // A missing response, result or credit all count as no credit and lead to card
            // purchase.
            var credit = response != null && response.Result != null ? response.Result.Credit : null;

            IPaymentState state;
            // A zero or negative balance goes straight to card purchase, with no not-enough-credit
            // screen.
            if (credit != null && credit.Balance > 0)
            {
                // credit balance found

                // if credit isn't enough to buy this product, proceed to card purchase workflow
                if (credit.Balance < (decimal)ProductForPurchase.Price)
                {
                    var noCreditState = PaymentStateFactory.Create<PaymentStateNotEnoughCredit>();
                    // The balance goes back to double for display, e.g. 4.50m becomes 4.5.
                    noCreditState.CreditBalance = (double)credit.Balance;

                    state = noCreditState;
                }
                else
                {
                    var creditPurchaseState = PaymentStateFactory.Create<PaymentStateConfirmCreditPurchase>();
                    creditPurchaseState.CreditBalance = (double)credit.Balance;

                    state = creditPurchaseState;
                }
            }
            else
            {
                state = PaymentStateFactory.Create<PaymentStateCardPurchase>();
            }

            return state;
        }
    }
}
