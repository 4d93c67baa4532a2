/*
 * Keeps one view model per sign-in and account screen and exposes each through a property for the
 * views. InitializeViewModel builds the view model for a given screen when told to create one, and
 * DestructViewModel drops it again. A screen's property is therefore null before the first call
 * and after the second, unless it is set through its public setter. The constructor stores the
 * instance in ViewModelBase and subscribes to the engine's invalid-configuration event, which it
 * forwards at most once on the UI dispatcher. The progress, overlay and federation values are
 * shared state whose setters announce changes through NotifyPropertyChanged.
 */
using System.ComponentModel;
using Nokia.Dormevo.Sdk.Core;
using Nokia.Dormevo.Sdk.Utilities;
using Nokia.Noa.Sdk.Utilities;
using Nokia.Noa.Sdk.ViewModel;
using Nokia.Noa.Sdk.Core;

namespace Nokia.Dormevo.Sdk.ViewModel
{
    public partial class MasterViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Each of these fields backs the matching screen property below. InitializeViewModel and
        /// DestructViewModel write the fields directly, bypassing the setters, so neither path
        /// raises PropertyChanged.
        /// </summary>
        private PasswordValidationViewModel _validatePasswordInfo;
        private LandingScreenViewModel _landingScreenInfo;
        private FederationUIViewModel _federationUIInfo;
        private SignInViewModel _signInInfo;
        private CreateAccountViewModel _createAccountInfo;
        private SignInUserExistsViewModel _signInUserExistsInfo;
        private RecoverPasswordViewModel _recoverPasswordInfo;
        private IdpSignInViewModel _idpSignInInfo;
        private ShadowAccountConsentViewModel _shadowAccountConsentInfo;
        private LinkAccountViewModel _linkAccountInfo;
        private AccountManagementViewModel _accountManagement;
        private UpdatePasswordViewModel _updatePassword;
        private WeCareViewModel _weCare;
        private TermsUpdateViewModel _termsUpdate;
        private IDPGatheringViewModel _idpGatheringScreen;
        private WebFlowViewModel _webFlowInfo;
        private IdentityProviderInfo _selectedIdpProvider;
        private string _federationEmailAddress;
        private string _federationUserFirstName;

        /// <summary>
        /// Backing fields for progress and overlay state. The first five raise PropertyChanged
        /// through their properties; the last three (partners flag, partners count, page number) do
        /// not.
        /// </summary>
        private bool _isOperationInProgress;
        private string _progressBarMessage;
        private string _connectingMessage;
        private bool _isOverlayCanvasVisible;
        private bool _isProgressBarEnabled;
        private bool _idpPartnersPresent;
        private double _idpPartnersListCount;
        private int _pageToShow;

        /// <summary>
        /// Raised to this class's subscribers when the engine reports an invalid client
        /// configuration. OnInvalidClientConfigurationDetectedEvent raises it on the UI dispatcher,
        /// not on the engine's thread.
        /// </summary>
        internal event Noa.Sdk.Core.NoaGenericResponseHandler InvalidClientConfigurationDetectedEvent;

        /// <summary>
        /// Sets ConsentType to none, then publishes this instance through the static
        /// ViewModelBase.MasterViewModelInfo, where other code can read it; constructing a second
        /// instance replaces the first there. It also subscribes to the engine singleton's event,
        /// so NoaEngine.Instance keeps a reference to this object until the handler removes itself.
        /// </summary>
        internal MasterViewModel()
        {
            ConsentType = ConsentType.ConsentTypeNone;
            ViewModelBase.MasterViewModelInfo = this;
            NoaEngine.Instance.InvalidClientConfigurationDetectedEvent += OnInvalidClientConfigurationDetectedEvent;
        }

        /// <summary>
        /// Unsubscribes first, so this subscription forwards at most one engine report; later
        /// reports are ignored unless something subscribes again. If nothing listens on this
        /// class's event, the error is dropped. Otherwise BeginInvoke queues the forwarding on the
        /// Deployment dispatcher, so subscribers run on the UI thread and the engine's thread does
        /// not wait for them.
        /// </summary>
        private void OnInvalidClientConfigurationDetectedEvent(Noa.Sdk.Data.ErrorData error)
        {
            NoaEngine.Instance.InvalidClientConfigurationDetectedEvent -= OnInvalidClientConfigurationDetectedEvent;
            if (null != InvalidClientConfigurationDetectedEvent)
                System.Windows.Deployment.Current.Dispatcher.BeginInvoke(() => InvalidClientConfigurationDetectedEvent(error));
        }

        #region PropertyChanges
        public event PropertyChangedEventHandler PropertyChanged;
        #endregion

        #region properties

        /// <summary>
        /// Starts as ConsentTypeNone, set by the constructor.
        /// </summary>
        internal ConsentType ConsentType { get; set; }

        internal NoaUiInternal PageMode { get; set; }

        public string UserExistsEmail { get; set; }

        /// <summary>
        /// Screen view model properties like this one have plain setters without notification. A
        /// view still bound to an old instance keeps showing it after InitializeViewModel replaces
        /// the field.
        /// </summary>
        public LandingScreenViewModel LandingScreenInfo
        {
            get
            {
                return _landingScreenInfo;
            }
            set
            {
                _landingScreenInfo = value;
            }
        }

        public PasswordValidationViewModel PasswordValidationInfo
        {
            get
            {
                return _validatePasswordInfo;
            }
            set
            {
                _validatePasswordInfo = value;
            }
        }

        public FederationUIViewModel FederationScreenInfo
        {
            get
            {
                return _federationUIInfo;
            }
            set
            {
                _federationUIInfo = value;
            }
        }

        public SignInViewModel SignInViewModel
        {
            get
            {
                return _signInInfo;
            }
            set
            {
                _signInInfo = value;
            }
        }

        public CreateAccountViewModel CreateAccountInfo
        {
            get
            {
                return _createAccountInfo;
            }
            set
            {
                _createAccountInfo = value;
            }
        }

        public SignInUserExistsViewModel SignInUserExistsInfo
        {
            get
            {
                return _signInUserExistsInfo;
            }
            set
            {
                _signInUserExistsInfo = value;
            }
        }

        public RecoverPasswordViewModel RecoverPasswordInfo
        {
            get
            {
                return _recoverPasswordInfo;
            }
            set
            {
                _recoverPasswordInfo = value;
            }
        }

        /// <summary>
        /// An auto-property rather than a field-backed one. InitializeViewModel and
        /// DestructViewModel create and clear it together with CreateAccountInfo for the
        /// CreateAccount screen.
        /// </summary>
        public SecurityCheckViewModel SecurityCheckInfo { get; set; }

        public IdpSignInViewModel IdpSignInInfo
        {
            get
            {
                return _idpSignInInfo;
            }
            set
            {
                _idpSignInInfo = value;
            }
        }

        public ShadowAccountConsentViewModel ShadowAccountConsentInfo
        {
            get
            {
                return _shadowAccountConsentInfo;
            }
            set
            {
                _shadowAccountConsentInfo = value;
            }
        }

        public LinkAccountViewModel LinkAccountInfo
        {
            get
            {
                return _linkAccountInfo;
            }
            set
            {
                _linkAccountInfo = value;
            }
        }


        public AccountManagementViewModel AccountManagement
        {
            get
            {
                return _accountManagement;
            }
            set
            {
                _accountManagement = value;
            }
        }

        public UpdatePasswordViewModel UpdatePassword
        {
            get
            {
                return _updatePassword;
            }
            set
            {
                _updatePassword = value;
            }
        }

        public WeCareViewModel WeCareInfo
        {
            get
            {
                return _weCare;
            }
            set
            {
                _weCare = value;
            }
        }

        public WebFlowViewModel WebFlowInfo
        {
            get
            {
                return _webFlowInfo;
            }
            set
            {
                _webFlowInfo = value;
            }
        }

        public TermsUpdateViewModel TermsUpdate
        {
            get
            {
                return _termsUpdate;
            }
            set
            {
                _termsUpdate = value;
            }
        }

        public IDPGatheringViewModel IDPGatheringScreen
        {
            get
            {
                return _idpGatheringScreen;
            }
            set
            {
                _idpGatheringScreen = value;
            }
        }

        /// <summary>
        /// Unlike the screen view model properties above, setting this raises PropertyChanged, so
        /// views bound to the chosen provider refresh. The two federation strings below behave the
        /// same way.
        /// </summary>
        public IdentityProviderInfo SelectedIdentityProvider
        {
            get
            {
                return _selectedIdpProvider;
            }
            set
            {
                _selectedIdpProvider = value;
                NotifyPropertyChanged("SelectedIdentityProvider");
            }
        }

        public string FederationEmailAddress
        {
            get
            {
                return _federationEmailAddress;
            }
            set
            {
                _federationEmailAddress = value;
                NotifyPropertyChanged("FederationEmailAddress");
            }
        }

        public string FederationUserFirstName
        {
            get
            {
                return _federationUserFirstName;
            }
            set
            {
                _federationUserFirstName = value;
                NotifyPropertyChanged("FederationUserFirstName");
            }
        }

        /// <summary>
        /// This property and the next four raise PropertyChanged on every set, even when the value
        /// is unchanged.
        /// </summary>
        public bool IsProgressBarEnabled
        {
            get
            {
                return _isProgressBarEnabled;
            }
            set
            {
                _isProgressBarEnabled = value;
                NotifyPropertyChanged("IsProgressBarEnabled");
            }
        }

        public bool IsOperationInProgress
        {
            get
            {
                return _isOperationInProgress;
            }
            set
            {
                _isOperationInProgress = value;
                NotifyPropertyChanged("IsOperationInProgress");
            }
        }

        public string ProgressBarMessage
        {
            get
            {
                return _progressBarMessage;
            }
            set
            {
                _progressBarMessage = value;
                NotifyPropertyChanged("ProgressBarMessage");
            }
        }

        public string ConnectingMessage
        {
            get
            {
                return _connectingMessage;
            }
            set
            {
                _connectingMessage = value;
                NotifyPropertyChanged("ConnectingMessage");
            }
        }

        public bool IsOverlayCanvasVisible
        {
            get
            {
                return _isOverlayCanvasVisible;
            }
            set
            {
                _isOverlayCanvasVisible = value;
                NotifyPropertyChanged("IsOverlayCanvasVisible");
            }
        }

        /// <summary>
        /// This setter and the next two raise no notification, so a bound view sees a new value
        /// only when it reads the property again.
        /// </summary>
        public bool IdpPartnersPresent
        {
            get
            {
                return _idpPartnersPresent;
            }
            set
            {
                _idpPartnersPresent = value;
            }
        }

        public double IdpPartnersListCount
        {
            get
            {
                return _idpPartnersListCount;
            }
            set
            {
                _idpPartnersListCount = value;
            }
        }

        public int PageToShow
        {
            get
            {
                return _pageToShow;
            }
            set
            {
                _pageToShow = value;
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Initialize the view model according to the ui
        /// </summary>
        internal void InitializeViewModel(NoaUiInternal ui, bool createNewViewModel, bool IsFromSettingsApp = false)
        {
            // When createNewViewModel is false, the call returns at once and every existing view
            // model is kept as it is. Callers that want fresh screen state must pass true.
            if (!createNewViewModel)
            {
                return;
            }
            // Screens not listed in the switch leave everything unchanged. IsFromSettingsApp
            // reaches only the PasswordValidation, AccountManagement and UpdatePassword
            // constructors and is ignored for the other screens.
            switch (ui)
            {
                case NoaUiInternal.PasswordValidationPage:
                    {
                        // The password validation and landing screens both replace the shared
                        // FederationUIViewModel. DestructViewModel never clears it, so the most
                        // recent one stays available in FederationScreenInfo.
                        _federationUIInfo = new FederationUIViewModel();
                        _validatePasswordInfo = new PasswordValidationViewModel(IsFromSettingsApp);
                        break;
                    }

                case NoaUiInternal.LandingScreen:
                    {
                        _federationUIInfo = new FederationUIViewModel();
                        _landingScreenInfo = new LandingScreenViewModel();
                        break;
                    }

                case NoaUiInternal.SignInNormal:
                    {
                        _signInInfo = new SignInViewModel();
                        break;
                    }

                case NoaUiInternal.CreateAccount:
                    {
                        // For example, InitializeViewModel(NoaUiInternal.CreateAccount, true) sets
                        // SecurityCheckInfo and CreateAccountInfo to new instances, and
                        // DestructViewModel(NoaUiInternal.CreateAccount) sets both back to null.
                        // Through these two methods the pair is always created and cleared
                        // together.
                        SecurityCheckInfo = new SecurityCheckViewModel();
                        _createAccountInfo = new CreateAccountViewModel();
                        break;
                    }

                case NoaUiInternal.SignInUserExists:
                    {
                        _signInUserExistsInfo = new SignInUserExistsViewModel();
                        break;
                    }

                case NoaUiInternal.RecoverPassword:
                    {
                        // RecoverPassword is the only case that reuses an existing instance, so a
                        // second initialization keeps the state from the first. Only
                        // DestructViewModel(RecoverPassword) makes the next call build a new one.
                        if (null == _recoverPasswordInfo)
                        {
                            _recoverPasswordInfo = new RecoverPasswordViewModel();
                        }
                        break;
                    }

                case NoaUiInternal.IdpSignInNormal:
                    {
                        _idpSignInInfo = new IdpSignInViewModel();
                        break;
                    }

                case NoaUiInternal.ShadowAccountConsentPage:
                    {
                        _shadowAccountConsentInfo = new ShadowAccountConsentViewModel();
                        break;
                    }

                case NoaUiInternal.LinkAccountPage:
                    {
                        _linkAccountInfo = new LinkAccountViewModel();
                        break;
                    }

                case NoaUiInternal.AccountManagement:
                    {
                        _accountManagement = new AccountManagementViewModel(IsFromSettingsApp);
                        break;
                    }
                case NoaUiInternal.UpdatePassword:
                    {
                        _updatePassword = new UpdatePasswordViewModel((IsFromSettingsApp));
                        break;
                    }

                case NoaUiInternal.WeCare:
                    {
                        _weCare = new WeCareViewModel();
                        break;
                    }

                case NoaUiInternal.TermsUpdate:
                    {
                        _termsUpdate = new TermsUpdateViewModel();
                        break;
                    }

                case NoaUiInternal.IDPGatheringScreen:
                    {
                        _idpGatheringScreen = new IDPGatheringViewModel();
                        break;
                    }
                case NoaUiInternal.WebFlow:
                    {
                        // Each call for WebFlow replaces the previous instance, so any state in
                        // the old WebFlowViewModel is no longer reachable from WebFlowInfo.
                        _webFlowInfo = new WebFlowViewModel();
                        break;
                    }
            }
        }

        /// <summary>
        /// destruct the view model
        /// </summary>
        internal void DestructViewModel(NoaUiInternal ui)
        {
            // Drops the reference for the given screen so a later InitializeViewModel with
            // createNewViewModel true builds a fresh one; nothing is disposed or unsubscribed
            // here. Unlisted values do nothing. FederationScreenInfo, SelectedIdentityProvider and
            // the progress state are left untouched by every case.
            switch (ui)
            {
                case NoaUiInternal.PasswordValidationPage:
                    {
                        _validatePasswordInfo = null;
                        break;
                    }
                case NoaUiInternal.LandingScreen:
                    {
                        _landingScreenInfo = null;
                        break;
                    }

                case NoaUiInternal.SignInNormal:
                    {
                        _signInInfo = null;
                        break;
                    }

                case NoaUiInternal.CreateAccount:
                    {
                        // Cleared together with CreateAccountInfo, mirroring how
                        // InitializeViewModel creates the two as a pair.
                        SecurityCheckInfo = null;
                        _createAccountInfo = null;
                        break;
                    }

                case NoaUiInternal.SignInUserExists:
                    {
                        _signInUserExistsInfo = null;
                        break;
                    }

                case NoaUiInternal.RecoverPassword:
                    {
                        _recoverPasswordInfo = null;
                        break;
                    }
                case NoaUiInternal.IdpSignInNormal:
                    {
                        _idpSignInInfo = null;
                        break;
                    }
                case NoaUiInternal.ShadowAccountConsentPage:
                    {
                        _shadowAccountConsentInfo = null;
                        break;
                    }
                case NoaUiInternal.LinkAccountPage:
                    {
                        _linkAccountInfo = null;
                        break;
                    }
                case NoaUiInternal.AccountManagement:
                    {
                        _accountManagement = null;
                        break;
                    }
                case NoaUiInternal.UpdatePassword:
                    {
                        _updatePassword = null;
                        break;
                    }
                case NoaUiInternal.WeCare:
                    {
                        _weCare = null;
                        break;
                    }
                case NoaUiInternal.TermsUpdate:
                    {
                        _termsUpdate = null;
                        break;
                    }

                case NoaUiInternal.IDPGatheringScreen:
                    {
                        _idpGatheringScreen = null;
                        break;
                    }
                case NoaUiInternal.WebFlow:
                    {
                        _webFlowInfo = null;
                        break;
                    }
            }
        }
        /// <summary>
        /// Shared by the notifying properties. The null check makes setting a property before any
        /// view subscribes harmless. The event is raised on the calling thread; unlike the
        /// invalid-configuration event, nothing here moves it onto the dispatcher.
        /// </summary>
        private void NotifyPropertyChanged(string propertyName)
        {
            if (null != PropertyChanged)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion
    }
}
