using System.Windows.Input;
using Nokia.Media.MusicClient.Models.Account;
using Nokia.Media.MusicClient.Models.Analytics;
using Nokia.Media.MusicClient.Models.CommonFeatures;
using Nokia.Media.MusicClient.Models.Device;
using Nokia.Media.MusicClient.Models.Environment;
using Nokia.Media.MusicClient.Models.Store;
using Nokia.Media.MusicClient.Models.Subscription;
using Nokia.Music.Features.Account;
using Nokia.Utilities.Phone.Application;
using Nokia.Utilities.Phone.Input;
using Nokia.Utilities.Phone.Navigation;

namespace Nokia.Media.MusicClient.ViewModels.Settings
{
    /// <summary>
    /// The account part of the settings: who is signed in, their subscription, and signing in.
    /// </summary>
    public class UserSettingsViewModel : PropertyChangedRaisingBase
    {
        private ISignInManager _signInManager;

        public UserSettingsViewModel()
        {
            SignInCommand = new DelegateCommand(OnSignInCommand);
            PremiumDetailsCommand = new DelegateCommand(() => Navigation.NavigateTo("/Pages/Settings/PremiumDetails.xaml"));
        }

        [Inject]
        public IMusicClientAnalytics Analytics { private get; set; }

        [Inject]
        public IDeviceEntitlements DeviceEntitlements { private get; set; }

        [Inject]
        public INavigationModel Navigation { private get; set; }

        [Inject]
        public IShouldShowStoreModel ShouldShowStoreModel { private get; set; }

        [Inject]
        public ISignInManager SignInManager
        {
            private get
            {
                return _signInManager;
            }

            set
            {
                if (_signInManager != null)
                {
                    _signInManager.UserChanged -= OnUserChanged;
                }

                _signInManager = value;
                if (_signInManager != null)
                {
                    _signInManager.UserChanged += OnUserChanged;
                }
            }
        }

        [Inject]
        public IStoreSettings StoreSettings { private get; set; }

        [Inject]
        public ISubscriptionTemp Subscription { private get; set; }

        [Inject]
        public IUserEntitlements UserEntitlements { private get; set; }

        [Inject]
        public INmuUserOperationFactory NmuUserOperationFactory { private get; set; }

        [Inject]
        public IFeatureInjection FeatureInjection { private get; set; }

        /// <summary>
        /// Gets a value indicating whether a full (signed-in) account is in use.
        /// </summary>
        public bool IsSignedIn
        {
            get
            {
                var user = SignInManager != null ? SignInManager.CurrentUser : null;
                return user != null && user.AccountState == AccountState.FullAccount;
            }
        }

        /// <summary>
        /// Gets the signed-in user's subscription type; null when nobody is signed in.
        /// </summary>
        public string SubscriptionType
        {
            get { return IsSignedIn ? SignInManager.CurrentUserSubscriptionType : null; }
        }

        public ICommand SignInCommand { get; private set; }

        public ICommand PremiumDetailsCommand { get; private set; }

        private void OnSignInCommand()
        {
            if (!IsSignedIn)
            {
                SignInManager.PerformSecureOperation(
                    (state, territoryChangeForced) => RaisePropertyChanged(string.Empty),
                    (state, territoryChangeForced) => RaisePropertyChanged(string.Empty));
            }
        }

        private void OnUserChanged()
        {
            RaisePropertyChanged(string.Empty);
        }
    }
}
