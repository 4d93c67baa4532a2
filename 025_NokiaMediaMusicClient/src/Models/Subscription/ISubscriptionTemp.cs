/*
 * Extends ISubscription with free-trial state, per-user setup tracking and refreshing from a
 * user's subscription list. It raises events when trial availability, trial expiry or setup
 * progress changes. Update takes checkFreeTrial, which defaults to true, and GetUserSubscriptions
 * takes an optional completion callback that defaults to null.
 */
using Nokia.Music.Features.Account;
using Nokia.Music.Private.Types.Account;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Nokia.Media.MusicClient.Models.ApplicationProgress;
using Nokia.Utilities;

namespace Nokia.Media.MusicClient.Models.Subscription
{
    public interface ISubscriptionTemp: ISubscription
    {
        event VoidDelegate FreeTrialAvailableChanged;
        event VoidDelegate FreeTrialExpired;
        event BooleanDelegate SubscriptionSetupInProgressChanged;

        bool FreeTrialAvailable { get; set; }
        bool Repeats { get; set; }
        SubscriptionType Type { get; }

        /// <summary>
        /// BeginSubscriptionSetup and EndSubscriptionSetup take the same user id parameter that
        /// SubscriptionSetupInProgress queries.
        /// </summary>
        void BeginSubscriptionSetup(string userId, bool freeTrial);
        void EndSubscriptionSetup(string userId);
        Task GetUserSubscriptions(string userId, Action complete = null);
        void NotifyPaymentFailed(string userId);
        void RemoveSubscription();
        Task ShowFreeTrialExpiredMessage(AsyncCallback callback);
        bool SubscriptionSetupInProgress(string userId);
        Task Update(string userId, IList<Nokia.Music.Private.Types.Account.Subscription> userSubscriptions, bool checkFreeTrial = true);
        void UpdateActiveOrCancelledSubscription(Nokia.Music.Private.Types.Account.Subscription subscriptionResponse);
    }
}
