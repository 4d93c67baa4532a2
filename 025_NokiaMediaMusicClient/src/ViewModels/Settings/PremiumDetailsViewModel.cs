/*
 * Shows the details of a premium subscription and lets the user cancel it. On navigation, the
 * next-payment line is filled at once when a renewal date is already known. Otherwise a sign-in
 * runs first, and either of its callbacks refreshes the line and clears SigningInProgress.
 * Cancelling goes through a confirmation box, then a network check, then the cancel request. On
 * success the user's subscriptions are reloaded after the acknowledgement box is closed, and the
 * page then navigates back on the UI thread.
 */
using System;
using System.Text;
using System.Windows.Input;
using Nokia.Media.MusicClient.Models.Account;
using Nokia.Media.MusicClient.Models.Environment;
using Nokia.Media.MusicClient.Models.Subscription;
using Nokia.Media.MusicClient.Translations;
using Nokia.Music;
using Nokia.Music.Features.Platform;
using Nokia.Music.Private;
using Nokia.Utilities.Phone.Input;
using Nokia.Utilities.Phone.Tasks;

namespace Nokia.Media.MusicClient.ViewModels.Settings
{
    public class PremiumDetailsViewModel : MusicViewModelBase
    {
        private readonly IPhoneTasks _phoneTasks;
        private readonly ISignInManager _signInManager;
        private readonly IMusicClientFactory _musicClientFactory;
        private readonly IStoreSettings _storeSettings;
        private readonly ISubscriptionTemp _subscription;
        private string _nextPayment;
        private bool _signingInProgress;

        public PremiumDetailsViewModel(
            IStoreSettings storeSettings,
            ISignInManager signInManager,
            IMusicClientFactory musicClientFactory,
            ISubscriptionTemp subscription,
            IPhoneTasks phoneTasks)
        {
            _storeSettings = storeSettings;
            _signInManager = signInManager;
            _musicClientFactory = musicClientFactory;
            _subscription = subscription;
            _phoneTasks = phoneTasks;

            CancelSubscriptionCommand = new DelegateCommand(OnCancelSubscriptionCommand);
            MoreInfoCommand = new DelegateCommand(OnMoreInfoCommand);
        }

        public ICommand CancelSubscriptionCommand { get; private set; }

        public ICommand MoreInfoCommand { get; private set; }

        /// <summary>
        /// Formatted next-payment text, set only by RefreshNextPayment; it raises a change only
        /// when the text differs.
        /// </summary>
        public String NextPayment
        {
            get { return _nextPayment; }
            set
            {
                if (_nextPayment != value)
                {
                    _nextPayment = value;
                    RaisePropertyChanged("NextPayment");
                }
            }
        }

        /// <summary>
        /// True while the sign-in started on navigation is pending; RefreshNextPayment resets it.
        /// </summary>
        public bool SigningInProgress
        {
            get { return _signingInProgress; }
            set
            {
                if (_signingInProgress != value)
                {
                    _signingInProgress = value;
                    RaisePropertyChanged("SigningInProgress");
                }
            }
        }

        protected override void NavigatedToHook()
        {
            if (_subscription.UpgradeRenewalDate == null)
            {
                SigningInProgress = true;
                // Both callbacks run RefreshNextPayment, so SigningInProgress is cleared whichever
                // one the sign-in manager invokes.
                _signInManager.PerformSecureOperation(
                    (state, forced) => RefreshNextPayment(),
                    (state, forced) => RefreshNextPayment(),
                    false,
                    true,
                    true);
            }
            else
            {
                RefreshNextPayment();
            }
        }

        private async void CancelSubscription()
        {
            if (DeviceNetworkInformation.IsNetworkAvailable == false)
            {
                GenericNetworkUnavailableError();
                return;
            }
            // The user id is read before the await, so the later subscription reload uses the user
            // who asked to cancel.
            string userId = _signInManager.CurrentUser.Id;

            var response = await _musicClientFactory.Create().CancelSubscriptionAsync(_subscription.SubscriptionId);

            if (response.Succeeded)
            {
                string[] buttons = { Resource.MessageBoxOkButton };

                MessageBox.BeginShow(Resource.PremiumSubscriptionCancelledTitle,
                    Resource.PremiumSubscriptionCancelledBody,
                    buttons,
                    0,
                    ar =>
                    {
                        // The reload starts only once the acknowledgement box is dismissed, and
                        // the back navigation is marshalled to the UI thread from the reload's
                        // completion callback.
                        var task = _subscription.GetUserSubscriptions(userId, () => ApplicationDispatcher.UiDispatch(() => Navigation.GoBack(false)));
                    },
                    null);
            }
            else
            {
                GenericError(response);
            }
        }

        private void OnCancelSubscriptionCommand()
        {
            var body = new StringBuilder();
            // With a known renewal date, the confirmation body opens with that date in the "m"
            // month-day pattern (for example "June 15" in an English culture) followed by a blank
            // line. Without one, only the second paragraph is shown.
            DateTime? renewalDate = _subscription.UpgradeRenewalDate;

            if (renewalDate != null)
            {
                body.AppendFormat(Resource.PremiumDetailsConfirmationText1, renewalDate.Value.ToString("m"));
                body.AppendLine(string.Empty);
                body.AppendLine(string.Empty);
            }

            body.AppendLine(Resource.PremiumDetailsConfirmationText2);

            string title = body.ToString();
            var buttons = new[] { Resource.PremiumDetailsConfirmationYes, Resource.PremiumDetailsConfirmationNo };

            // On Complete checks whether the yes button was clicked or not.
            MessageBox.BeginShow(Resource.PremiumDetailsConfirmationTitle, title, buttons, 1,
                OnCancelSubscriptionConfirmation, null);
        }

        private void OnCancelSubscriptionConfirmation(IAsyncResult result)
        {
            int? answer = MessageBox.EndShow(result);

            // Index 0 is the Yes button in the array built above; a null answer counts as not
            // confirmed, so nothing is cancelled.
            if (answer != null && answer.Value == 0)
            {
                CancelSubscription();
            }
        }

        private void OnMoreInfoCommand()
        {
            _phoneTasks.LaunchWebBrowser("http://link.example/support/musicpremium");
        }

        /// <summary>
        /// Clears SigningInProgress first so the spinner stops even when no renewal date arrived;
        /// in that case NextPayment keeps its previous value.
        /// </summary>
        private void RefreshNextPayment()
        {
            SigningInProgress = false;
            if (_subscription.UpgradeRenewalDate != null)
            {
                // The price is formatted with the store's configured currency format and inserted
                // with the month-day date into the localised template.
                string price = _subscription.Price.ToString(_storeSettings.Configuration.CurrencyFormat);
                string date = _subscription.UpgradeRenewalDate.Value.ToString("m");
                NextPayment = string.Format(Resource.PremiumDetailsNextPayment, price, date);
            }
        }
    }
}
