/*
 * Contract for one subscription. It exposes status, price, renewal date and days remaining,
 * free-trial flag, id, transaction state and feature configuration. Per-user operations
 * initialize, start a trial, purchase or cancel asynchronously, each returning a bool result.
 * Events announce subscription and transaction-state changes.
 */
using System;
using System.Threading.Tasks;
using Nokia.Music.Private.Types.Account;
using Nokia.Music.Private.Types.Config;

namespace GarvaTo.Features.Account.Subscriptions
{
	public interface ISubscription
	{
		SubscriptionStatus Status { get; }

		DateTime? UpgradeRenewalDate { get; }

		FeatureConfiguration FeatureConfiguration { get; }

		int UpgradeRenewalDaysRemaining { get; }

		bool FreeTrial { get; }

		string SubscriptionId { get; }

		SubscriptionTransactionState TransactionState { get; }

		event Action SubscriptionChanged;

		event Action TransactionStateChanged;

		Task InitializeSubscriptionAsync(string userId);

		void RemoveSubscription(string userId);

		Task<bool> StartTrialSubscriptionAsync(string userId);

		Task<bool> PurchaseSubscriptionAsync(string userId);

		Task<bool> CancelAsync(string userId);

		decimal Price { get; }
	}
}
