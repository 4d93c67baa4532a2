/*
 * Runs the purchase of a subscription package. Init loads an offering's packages and an operator
 * logo. The purchase command then acquires the subscription, starts a payment with a matching
 * provider, and passes the payment parameters to the operator billing broker. When billing returns
 * a transaction id, the command polls that transaction's status until polling completes. A failed
 * step shows an error dialog that clears InProgress, and a confirmed transaction shows a success
 * dialog. The _processingPurchase flag blocks a second purchase while one is running or polling.
 * Pausing detaches and stops the poller, and resuming reattaches it and resets the flags after a
 * cancelled billing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GarvaTo.Commands;
using GarvaTo.Features;
using GarvaTo.Features.Account.Subscriptions;
using GarvaTo.Features.ClientSpecific;
using GarvaTo.Features.Errors;
using GarvaTo.Features.Purchase;
using GarvaTo.Features.Types.Dialog;
using GarvaTo.Features.UserHistory.Schema;
using GarvaTo.Features.Utilities.Logging;
using Nokia.Music.Private.Types.Account;
using Nokia.Music.Private.Types.Payments;
using Nokia.Music.Types;
using GarvaTo.Features.Extensions;
using GarvaTo.Strings;
using Nokia.Music;

namespace GarvaTo.ViewModels.Payments
{
	public class SubscriptionPackagesViewModel : BaseViewModel
	{
		private readonly ISubscriptionManager _subscriptionManager;
		private readonly IMusicClient _musicClient;
		private readonly IClientDetails _clientDetails;
		private readonly IDeviceDetails _deviceDetails;
		private readonly IOperatorBillingBroker _operatorBillingBroker;
		private readonly IPaymentProviders _paymentProviders;

		private Offering _currentOffering;
		private List<PackageWrapper> _packages;
		private string _operatorLogo;
		private bool _inProgress;
		/// <summary>
		/// Set once billing returns a transaction id. It can still refer to an earlier purchase, so
		/// DoPurchasePackage checks its Status rather than only whether it is null.
		/// </summary>
		private PollingTransactionStatus _pollingTransactionStatus;
		private PackageWrapper _selectedPackage;
		/// <summary>
		/// Set when operator billing reports a cancellation; ResumeHookAsync consumes it.
		/// </summary>
		private bool _isCancelled;
		/// <summary>
		/// Re-entry guard for DoPurchasePackage. It stays true while a transaction is polled and is
		/// cleared by polling completion, by a purchase that ends without polling, or by a resume
		/// after cancellation.
		/// </summary>
		private bool _processingPurchase;

		public SubscriptionPackagesViewModel(ISubscriptionManager subscriptionManager, IMusicClient musicClient, IClientDetails clientDetails, IDeviceDetails deviceDetails, IOperatorBillingBroker operatorBillingBroker, IPaymentProviders paymentProviders)
		{
			_subscriptionManager = subscriptionManager;
			_musicClient = musicClient;
			_clientDetails = clientDetails;
			_deviceDetails = deviceDetails;
			_operatorBillingBroker = operatorBillingBroker;
			_paymentProviders = paymentProviders;
			_inProgress = false;
		}

		/// <summary>
		/// The navigation parameter naming the offering whose packages are listed (Init's
		/// offeringId).
		/// </summary>
		public const string SubProductTypeKeyParamter = "offeringId";

		public void Init(string offeringId)
		{
			// Expects offeringId to match a loaded offering; otherwise FirstOrDefault yields null
			// and the loop below throws.
			_currentOffering = _subscriptionManager.Subscriptions.Offerings.FirstOrDefault(x => x.Id == offeringId);
			_packages = new List<PackageWrapper>();
			foreach (var package in _currentOffering.Packages)
			{
				_packages.Add(new PackageWrapper(package));
			}

			ViewTitle = CurrentOffering.ProductName;

			//All providers have the same logo for the subscription plan in country so using first item
			if (_paymentProviders != null && _paymentProviders.Providers != null	&& _paymentProviders.Providers.Count > 0	&& 	_paymentProviders.Providers[0].Images != null && _paymentProviders.Providers[0].Images.Large != null)
			{
				_operatorLogo = _paymentProviders.Providers[0].Images.Large.ToString();
			}
		}

		public bool InProgress
		{
			get { return _inProgress; }
			// Raises the change notification on every set, even when the value is unchanged,
			// unlike the SetProperty-based properties.
			set
			{
				_inProgress = value;
				RaisePropertyChanged(() => InProgress);
			}
		}

		public Offering CurrentOffering
		{
			get { return _currentOffering; }
			set { SetProperty(ref _currentOffering, value); }
		}

		public List<PackageWrapper> Packages
		{
			get { return _packages; }
			set { SetProperty(ref _packages, value); }
		}

		public PackageWrapper SelectedPackage
		{
			get { return _selectedPackage; }
			set { SetProperty(ref _selectedPackage, value); }
		}

		public IAsyncMusicCommand<PackageWrapper> PurchasePackage
		{
			// Each read builds a new command bound to DoPurchasePackage.
			get
			{
				return new AsyncCommand<PackageWrapper>(DoPurchasePackage);
			}
		}

		public string OperatorLogo
		{
			get { return _operatorLogo; }
			set { SetProperty(ref _operatorLogo, value); }
		}

		public override void PauseHook()
		{
			// Detaching first means no completion reaches this view model while it is paused;
			// ResumeHookAsync attaches the same handler again.
			if(_pollingTransactionStatus != null)
			{
				_pollingTransactionStatus.PollingCompleted -= PollingTransactionStatusPollingCompleted;
				_pollingTransactionStatus.Stop();
			}
			base.PauseHook();
		}

		public override async System.Threading.Tasks.Task ResumeHookAsync(bool suppressNavigation = false)
		{
			await base.ResumeHookAsync(suppressNavigation);
			if(_pollingTransactionStatus != null)
			{
				_pollingTransactionStatus.PollingCompleted += PollingTransactionStatusPollingCompleted;
				_pollingTransactionStatus.Resume();
			}
			// A cancelled billing shows no dialog, so InProgress is still true at this point; it
			// is cleared once the page resumes.
			if(_isCancelled)
			{
				InProgress = false;
				_isCancelled = false;
				_processingPurchase = false;
			}
		}

		private async Task DoPurchasePackage(PackageWrapper package)
		{
			// Taps are ignored while a purchase is running or being polled.
			if (!_processingPurchase)
			{
				_processingPurchase = true;
				InProgress = true;
				SelectedPackage = package;

				// The acquire response supplies the payment providers, the hash and the completion
				// URL that StartPayment uses.
				var acquireSubscriptionResponse = await _musicClient.AcquireSubscriptionAsync(_currentOffering.Id, _clientDetails.Platform, false, package.Details.Id,  _deviceDetails.Mcc, _deviceDetails.Mnc, Flow.Normal);

				if (acquireSubscriptionResponse.Succeeded)
				{
					await StartPayment(package, acquireSubscriptionResponse.Result);
				}
				else
				{
					Logger.Error(this, "Acquire subscription failed with reason :" + acquireSubscriptionResponse.Error.Message);
					InProgress = false;
					ShowPurchaseFailedDialogue(Translation.C_IN_PremiumPurchaseErrorHeading, Translation.C_IN_PremiumPurchaseGenericError);
				}

				// The guard stays set only while a transaction is polling; in that case
				// PollingTransactionStatusPollingCompleted releases it.
				if(_pollingTransactionStatus == null || _pollingTransactionStatus.Status != PollingStatus.Polling)
				{
					_processingPurchase = false;
				}
			}
		}

		private async Task StartPayment(PackageWrapper package, AcquireSubscriptionResponse acquireSubscriptionResponse)
		{
			// Takes the first provider in the response whose id matches a configured provider,
			// ignoring case; for example, a response id "ABC" matches a configured "abc".
			var paymentProvider = acquireSubscriptionResponse.PaymentProviders.FirstOrDefault(x => _paymentProviders.Providers.Any(y => x.Id.ToLowerInvariant() == y.Id.ToLowerInvariant()));

			if (paymentProvider != null)
			{
				var hash = acquireSubscriptionResponse.Hash;
				var providerId = GetProviderId(paymentProvider.Id);

				// GetProviderId has already logged the error and shown a dialog when the id is not
				// a ProviderId name.
				if (providerId == null)
				{
					InProgress = false;
					return;
				}

				var isMobileDataConnection = _deviceDetails.NetworkConnectionType == ConnectionType.Mobile;

				// A new GUID is sent with each payment start, and the mobile-data flag is true
				// only for a Mobile connection type.
				var paymentResponse = await _musicClient.StartPaymentAsync(_currentOffering.Id, _clientDetails.Platform, _deviceDetails.Mnc, providerId.Value,
					hash, Guid.NewGuid().ToString(), _deviceDetails.Mcc, package.Details.Id, isMobileDataConnection, _deviceDetails.ManufacturerName);
				await SubscribeToOperatorBilling(paymentProvider, paymentResponse, acquireSubscriptionResponse.CompleteUrl);
			}
			else
			{
				Logger.Error(this, "Payment Provider does not exist");
				ShowPurchaseFailedDialogue(Translation.C_IN_PremiumPurchaseErrorHeading, Translation.C_IN_PremiumPurchaseGenericError);
			}
		}

		private void TempFixForTaltanexOperatorRenewalTesting(Dictionary<string, string> parameters)
		{
			// The "pr" indexer throws KeyNotFoundException when that parameter is absent;
			// SubscribeToOperatorBilling catches it and reports a generic failure.
			if (_deviceDetails.Mnc == "92" && parameters["pr"] == "1")
			{
				parameters["pr"] = "5";
			}
		}

		private async Task SubscribeToOperatorBilling(PaymentProvider paymentProvider, Response<StartPaymentResponse> paymentResponse, Uri completeUri)
		{
			try
			{
				if (paymentResponse.Succeeded)
				{
					TempFixForTaltanexOperatorRenewalTesting(paymentResponse.Result.Parameters);

					var operatorBillingResult = await _operatorBillingBroker.SubscribeAsync(paymentResponse.Result.Parameters, completeUri);
					// All three handlers read the same result. A cancellation sets the flag, a
					// transaction id starts polling, and Errored selects an error dialog by
					// message.
					HandleCancelled(operatorBillingResult);
					HandleOperatorBilingSuccess(operatorBillingResult, paymentProvider.Polling);
					HandleOperatorBillingErrors(operatorBillingResult);
					return;
				}
				// Reached only when the payment start did not succeed.
				ShowPurchaseFailedDialogue(Translation.C_IN_PremiumPurchaseErrorHeading, Translation.C_IN_PremiumPurchaseGenericError);
			}
			catch(KeyNotFoundException ex)
			{
				Logger.Error(this, ex.Message);
				ShowPurchaseFailedDialogue(Translation.C_IN_PremiumPurchaseErrorHeading, Translation.C_IN_PremiumPurchaseGenericError);
			}
		}

		private void HandleOperatorBilingSuccess(OperatorBillingResult result, PaymentProviderPolling polling)
		{
			if (!string.IsNullOrEmpty(result.TransactionId))
			{
				// A transaction id that comes with "alreadysubscribed" shows the processing dialog
				// and starts no polling.
				if(result.Message == "alreadysubscribed")
				{
					ShowPurchaseFailedDialogue(Translation.C_IN_PremiumPurchaseProcessing, Translation.C_IN_PremiumPurchaseProcessingError);
					return;
				}
				Logger.Debug(this, "Transaction id is {0}", result.TransactionId);
				// Replaces any earlier poller, which then stays unreferenced here. Polling uses
				// the provider's polling settings and this transaction id.
				_pollingTransactionStatus = new PollingTransactionStatus(MusicClient, new Features.Utilities.Timers.PoleTimer(Dispatcher));
				_pollingTransactionStatus.PollingCompleted += PollingTransactionStatusPollingCompleted;
				_pollingTransactionStatus.Start(polling, result.TransactionId);
			}
			else if(!result.Cancelled)
			{
				ShowPurchaseFailedDialogue(Translation.C_IN_PremiumPurchaseErrorHeading, Translation.C_IN_PremiumPurchaseGenericError);
			}
		}

		private void HandleOperatorBillingErrors(OperatorBillingResult result)
		{
			if (result.Errored)
			{
				if (result.Message == "insufficientbalance")
				{
					ShowPurchaseFailedDialogue(Translation.C_SubDialogPayProbCountryHeading, Translation.C_IN_PremiumPurchaseCreditError);
				}
				else if (result.Message == "alreadysubscribed")
				{
					//This can only happen where a user downgrades to a lower package but misses off a tick from the notification
					ShowPurchaseFailedDialogue(Translation.C_SubDialogNoDowngradeHeading, Translation.C_IN_PremiumPurchaseSIMusedError);
				}
				else
				{
					ShowPurchaseFailedDialogue(Translation.C_IN_PremiumPurchaseErrorHeading, Translation.C_IN_PremiumPurchaseGenericError);
				}
			}
		}

		private void HandleCancelled(OperatorBillingResult result)
		{
			if(result.Cancelled)
			{	
				_isCancelled = true;
			}
		}

		private void PollingTransactionStatusPollingCompleted(object sender, TransactionStatus status)
		{
			// Unsubscribes before acting, so this handler runs once per completed poll.
			_pollingTransactionStatus.PollingCompleted -= PollingTransactionStatusPollingCompleted;

			// A status still Pending when polling ends is treated as a timeout. Any status other
			// than Pending or Confirmed is shown as a generic failure.
			if (status == TransactionStatus.Pending)
			{
				ShowPurchaseFailedDialogue(Translation.C_IN_PremiumPurchaseProcessing, Translation.C_IN_PremiumPurchaseTimeout);
			}
			else if (status != TransactionStatus.Confirmed)
			{
				ShowPurchaseFailedDialogue(Translation.C_IN_PremiumPurchaseErrorHeading, Translation.C_IN_PremiumPurchaseGenericError);
			}
			else
			{
				// The failure branches clear InProgress through ShowPurchaseFailedDialogue, so
				// only the confirmed branch sets it here.
				InProgress = false;
				ShowSubscriptionSuccessDialog();
			}
			// Releases the guard on every outcome, so a new purchase can start.
			_processingPurchase = false;
		}

		private ProviderId? GetProviderId(string paymentProvider)
		{
			ProviderId? val = null;
			try
			{
				// Matches the id against ProviderId names, ignoring case. An unknown or empty name
				// throws ArgumentException, which is caught below and leaves val null.
				val = (ProviderId)Enum.Parse(typeof(ProviderId), paymentProvider, true);
			}
			catch (ArgumentException ex)
			{
				Logger.Error(this, ex.Message);
				ShowPurchaseFailedDialogue(Translation.C_IN_PremiumPurchaseErrorHeading, Translation.C_IN_PremiumPurchaseGenericError);
			}
			return val;
		}

		private void ShowPurchaseFailedDialogue(string title, string bodyText)
		{
			// Failure paths that call this method get their busy state cleared here. The OK button
			// only closes the dialog.
			InProgress = false;
			MessageBoxService.ShowDialog(new MessageBoxInfo
				{
					MessageTitle = title,
					MessageBody = new[] { bodyText },
					PositiveButtonLabel = Translation.C_OkButton,
					PositiveButtonAction = result =>
					{
						//nothing to do on positive callback
					},
				});
		}

		public void ShowSubscriptionSuccessDialog()
		{
			// Depends on SelectedPackage set by DoPurchasePackage and on CurrentOffering set by
			// Init.
			var startedBody = string.Format(Translation.C_SubDialogStartedBody, CurrentOffering.ClientDescription);

			// The target id combines the offering id, the selected package id and whether the
			// offering's free trial is available.
			var targetId = SubscriptionManager.CompileTargetId(CurrentOffering.Id
								, SelectedPackage.Details.Id, CurrentOffering.FreeTrial.Available);

			// Choosing OK navigates with Reset_SubscriptionStart and closes this view model.
			var message = new MessageBoxInfo(Translation.C_SubDialogStartedHeading, startedBody,
												NavigationSubPage.SearchResult_SubscriptionStart)
			{
				PositiveButtonLabel = Translation.C_SubDialogStartedButton,
				PositiveNavigationControl = NavigationControl.Reset_SubscriptionStart,
				PositiveButtonAction = result => Close(this),
				TargetId = targetId,
				StayOnCurrentPage = false,
			};

			MessageBoxService.ShowDialog(message);
		}
	}
}
