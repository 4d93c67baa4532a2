namespace GarvaTo.ViewModels.Settings
{
    using System;
    using System.Threading.Tasks;
    using GarvaTo.Features.Account.Subscriptions;

    /// <summary>
    /// This is the view model for the final step of subscribing for a subscription. It polls for the completion of 
    /// the transaction.
    /// </summary>
    public class SubscribeCompletedViewModel : BaseViewModel
    {
        private ISubscriptionPurchaseModel _subscriptionPurchaseModel;
        private string _transactionId;

        /// <summary>
        /// Initializes a new instance of the SubscribeCompletedViewModel class.
        /// </summary>
        public SubscribeCompletedViewModel()
        {
        }

        /// <summary>
        /// Asks the purchase model whether the transaction identified by the stored transaction id
        /// has completed.
        /// </summary>
        private async Task PollTransactionForCompleteAsync(string transactionId)
        {
            bool transactionCompleted = await _subscriptionPurchaseModel.PollTransactionAsync(this._transactionId);
        }
    }
}
