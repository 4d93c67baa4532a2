/*
 * Hosts the account and sign-in views as UserControls inside LayoutRoot, showing one at a time and
 * keeping a stack of the views the user has visited. GetUiControl creates each view lazily, caches
 * it in a field and initialises that view's section of the shared MasterViewModel.
 * ClearUiFromMemory drops the cached view and destroys its section when the view leaves the stack.
 * On the first navigation to a page instance, OnNavigatedTo picks the starting view from the
 * "panel" query string. On a later navigation it starts a silent sign-in, and
 * OnSdkSilentSignInCompleted then reloads the view, shows TermsUpdate, reports a result or closes
 * the page. The back key runs through GoBack, which lets the visible view handle it first, then
 * returns to the previous view on the stack or closes the page through Close.
 */
namespace Nokia.Noa.Sdk.View
{
    using Microsoft.Phone.Controls;
    using Microsoft.Phone.Net.NetworkInformation;
    using Microsoft.Phone.Shell;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Globalization;
    using System.Threading;
    using System.Windows;
    using System.Windows.Markup;
    using System.Windows.Navigation;
    using System.Windows.Controls;
    using Nokia.Noa.Sdk.Utilities;
    using Nokia.Noa.Sdk.Core;
    using Nokia.Noa.Sdk.Localization;
    using Nokia.Noa.Sdk.Data;
    using Nokia.Noa.Sdk.ViewModel;
    using System.Windows.Media;
    using Nokia.Noa.Sdk.Utilities.NAC;
    using Nokia.Dormevo.Sdk.View;
    using Nokia.Dormevo.Sdk.ViewModel;

    /// <summary>
    /// This page contains the container for the views
    /// It also sets up common infrastructure to be used between Views
    /// </summary>
    internal partial class ContainerPage : PhoneApplicationPage
    {

        /// <summary>
        /// Tells CloseUI what to do with the view left on top of the stack after the top view is
        /// removed: Nothing re-enables it, Back runs GoBack from it, and Close closes the whole
        /// page.
        /// </summary>
        internal enum CloseParentAction
        {
            Nothing,
            Back,
            Close
        }

        /// <summary>
        /// Stored as an int in _viewModel.PageToShow before IDPGatheringScreen is shown, and read
        /// back by NavigateFromIDPGatheringScreen to choose the next view. Query-string panels "0",
        /// "1" and "5" map to values 1, 2 and 3; None (0) makes that method close the page.
        /// </summary>
        internal enum PageToShowOnIdpProcurement
        {
            None,
            Landing_Or_AllPurpose,
            ConfirmPassword,
            Reauthentication
        }

        /// <summary>
        /// Runs once, before the first instance is created, so LocaleStrings is registered before
        /// any XAML binding looks up this key. The Contains check keeps an entry the app already
        /// supplies and avoids adding the same key twice.
        /// </summary>
        static ContainerPage()
        {
            // In case the user does not provide the static data in App.xaml file
            if (!Application.Current.Resources.Contains("noa_sdk_localestrings"))
            {
                Application.Current.Resources.Add("noa_sdk_localestrings", new LocaleStrings());
            }
        }

#region Private & Internal Members

        /// <summary>
        /// One view model shared by every view and set as the page's DataContext. It is created
        /// only on the first navigation to this instance, and GetUiControl and ClearUiFromMemory
        /// set up and tear down its per-view sections.
        /// </summary>
        private MasterViewModel _viewModel;

        /// <summary>
        /// True from the constructor until the end of the first OnNavigatedTo, which then shows a
        /// view from the query string. Any later navigation to the same instance runs the silent
        /// sign-in branch instead.
        /// </summary>
        private bool _isNewPageInstance;

        /// <summary>
        /// Set by PerformSignIn and cleared by OnSdkSilentSignInCompleted. The
        /// invalid-configuration handler reads it to decide whether to close quietly or fire a
        /// sign-in response.
        /// </summary>
        private bool _isSDKSilentSignInProgress = false;

        /// <summary>
        /// Stack of views traversed by the user so far.
        /// Allows us to restore a previous view when we go BackAndReloadUi() in the navigation.
        /// </summary>
        private Stack<UserControl> _viewStack;

        /// <summary>
        /// The view that is currently added to LayoutRoot. GoBack and OnSdkSilentSignInCompleted
        /// cast it to INavigation, so every view placed here has to implement that interface.
        /// </summary>
        private UserControl _currentUi = null;
        /// <summary>
        /// Count of extra views that GoBack discards from the top of the stack before its normal
        /// step back. GoBack counts it down to zero, so each value set here applies to one back
        /// step only.
        /// </summary>
        private int _numberOfAdditionalUiPops;
        internal int NumberOfAdditionalUiPops
        {
            get { return _numberOfAdditionalUiPops; }
            set { _numberOfAdditionalUiPops = value; }
        }
        /// <summary>
        /// Set once in the constructor from the screen resolution and exposed to the hosted views,
        /// which use it for page height and scroll offsets.
        /// </summary>
        private double _pageHeightAsPerResolution;
        internal double pageHeightAsPerResolution
        {
            get { return _pageHeightAsPerResolution; }
            set { _pageHeightAsPerResolution = value; }
        }
        private double _minScrollHeightOnUserFieldFocus;
        internal double minScrollHeightOnUserFieldFocus
        {
            get { return _minScrollHeightOnUserFieldFocus; }
            set { _minScrollHeightOnUserFieldFocus = value; }
        }
        private double _minScrollHeightOnPasswordFieldFocus;
        internal double minScrollHeightOnPasswordFieldFocus
        {
            get { return _minScrollHeightOnPasswordFieldFocus; }
            set { _minScrollHeightOnPasswordFieldFocus = value; }
        }

        private ResolutionHelper resHelper;
        
        /// <summary>
        /// Cached view instances, each null until GetUiControl first asks for it and reset to null
        /// by ClearUiFromMemory. The same instance is reused while it stays on the stack, and
        /// IsASignInTriggeringFlow and ClearUiFromMemory find views by comparing references against
        /// these fields.
        /// </summary>
        LandingScreen _landingScreen;
        SignInNormal _signInNormal;
        CreateAccount _createAccount;
        SignInUserExists _signInUserExists;
        RecoverPassword _recoverPassword;
        IdpSignInNormal _idpSignInNormal;
        ShadowAccountConsentPage _shadowAccountConsentPage;
        LinkAccountPage _linkAccountPage;
        WeCare _weCare;
        AccountManagement _accountManagement;
        UpdatePassword _updatePassword;
        PasswordValidationPage _validatePassword;
        TermsUpdate _termsUpdate;
        IDPGatheringScreen _idpGatheringScreen;
        WebFlow _webFlow;

        /// <summary>
        /// _viewStack is created by the first UpdateView call, so read this only after a view has
        /// been shown.
        /// </summary>
        internal int NumberOfUisOnStack
        {
            get { return _viewStack.Count; }
        }

#endregion

#region PageBase

        public ContainerPage()
        {
            InitializeComponent();

            // No extra views are queued for removal until a view sets this.
            NumberOfAdditionalUiPops = 0;
            _isNewPageInstance = true;

            // resHelper is a fresh field on each new instance, so a new ResolutionHelper is built
            // for every page.
            if (resHelper == null)
            {
                resHelper = new ResolutionHelper();
            }

            // This height has been reduced by 57 firstly on account of the fact that the system tray has been reduced from 
            // 40/72 to 33/58 since WP8 Update 3 and secondly to compensate for adjustment when the keyboard pops up
            // on selecting input fields.
            if (resHelper.Is720p)
            {
                // On 720p devices every value is 35 higher than the other branch: 735 against 700,
                // 395 against 360 and 435 against 400.
                pageHeightAsPerResolution = 735;
                minScrollHeightOnUserFieldFocus = 395;
                minScrollHeightOnPasswordFieldFocus = 435;
            }
            else
            {
                pageHeightAsPerResolution = 700;
                minScrollHeightOnUserFieldFocus = 360;
                minScrollHeightOnPasswordFieldFocus = 400;
            }
            // Cleared so the engine reports no visible view until UpdateViewPrivate sets one.
            NoaEngine.Instance.VisibleUi = null;

            // Scaling the Connecting text here means it is applied once per page instance.
            AdjustFontSizeBasedOnResolution();
        }

        /// <summary>
        /// Resets the engine's UI flags and then, if navigation is allowed, leaves the page with
        /// NavigationService.GoBack. It returns true only when it actually navigated back. GoBack
        /// passes false when the back key triggered it, so the framework's own back navigation
        /// leaves the page and no second GoBack is issued.
        /// </summary>
        internal bool Close(bool isNavigationAllowed = true)
        {
            // A new ProvisioningDataHandler is created only so that Dispose can be called on it,
            // as part of tearing down the page.
            new ProvisioningDataHandler().Dispose();
            NoaEngine.Instance.IsConfirmPasswordScenario = false;
            NoaEngine.Instance.IsSDKUiOpen = false;
            NoaEngine.Instance.VisibleUi = null;
            if (isNavigationAllowed)
            {
                if (this.NavigationService.CanGoBack)
                {
                    this.NavigationService.GoBack();
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// The visible view gets the first chance to handle the back step through HandleGoBack. If
        /// it declines, the method drops any queued extra views, then pops both the current view
        /// and the one below it, and shows the lower one again. UpdateViewPrivate pushes that view
        /// back because it is no longer on the stack. For example, a stack of Landing,
        /// SignInNormal, RecoverPassword with one extra pop discards RecoverPassword, takes
        /// SignInNormal as current and re-shows Landing, leaving only Landing on the stack.
        /// </summary>
        internal bool GoBack(bool backKeyNavigation = false)
        {
            if (((INavigation)_currentUi).HandleGoBack())
            {
                return true;
            }

            if (_viewStack.Count > 1)
            {
                // Each extra view is taken off the top, removed from the layout and has its cache
                // and view-model section released.
                while (NumberOfAdditionalUiPops > 0)
                {
                    var tempUi = _viewStack.Pop();
                    LayoutRoot.Children.Remove(tempUi);
                    ClearUiFromMemory(tempUi);
                    NumberOfAdditionalUiPops--;
                }

                _currentUi = _viewStack.Pop();
                var popped = _viewStack.Pop();

                // Stepping back from TermsUpdate does not return to an earlier view: the whole
                // stack is emptied and the page closes.
                if (_currentUi is TermsUpdate)
                {
                    _viewStack.Clear();
                    return Close(!backKeyNavigation);
                }

                UserControl removedUI = null;

                // The outgoing view is removed from LayoutRoot before the previous one is added,
                // so only one view is shown at a time. Its memory is released only after the new
                // view is in place.
                if (_currentUi != null)
                {
                    removedUI = _currentUi;
                    LayoutRoot.Children.Remove(_currentUi);
                }

                UpdateViewPrivate(popped);
                ClearUiFromMemory(removedUI);
                return true;
            }
            else
            {
                // With one view or none on the stack there is nothing to return to, so the page
                // closes. On the back key, Close does not navigate itself and returns false, which
                // lets OnBackKeyPress pass the key to the framework.
                _viewStack.Clear();
                return Close(!backKeyNavigation);
            }

        }

        /// <summary>
        /// Removes the current view from the layout but leaves it on the stack, so GoBack can show
        /// it again later. If GetUiControl returns null nothing is added; this happens for an
        /// unhandled value, or when PasswordValidationPage has already closed the page.
        /// </summary>
        internal void UpdateView(NoaUiInternal newUi)
        {
            if (_currentUi != null)
            {
                LayoutRoot.Children.Remove(_currentUi);
            }

            if (_viewStack == null)
            {
                _viewStack = new Stack<UserControl>();
            }

            var ui = GetUiControl(newUi);
            if (ui != null) UpdateViewPrivate(ui);
        }

        /// <summary>
        /// Returns true when any view that can lead to a sign-in is on the stack. The exception is
        /// a stack holding PasswordValidationPage in ConfirmPassword mode, where the result is the
        /// opposite of isUserSignedIn. After a successful silent sign-in (true) in that mode, the
        /// view is reloaded instead of a response being fired. A cached field that is null matches
        /// nothing, because the stack only receives views that GetUiControl returned non-null.
        /// </summary>
        private bool IsASignInTriggeringFlow(bool isUserSignedIn)
        {
            if (_viewStack.Contains(_validatePassword) ||
                _viewStack.Contains(_createAccount) ||
                _viewStack.Contains(_idpSignInNormal) ||
                _viewStack.Contains(_landingScreen) ||
                _viewStack.Contains(_linkAccountPage) ||
                _viewStack.Contains(_shadowAccountConsentPage) ||
                _viewStack.Contains(_signInNormal) ||
                _viewStack.Contains(_signInUserExists) ||
                _viewStack.Contains(_updatePassword))
            {
                

                if (_viewStack.Contains(_validatePassword) && _viewModel.PageMode == NoaUiInternal.ConfirmPassword)
                {
                    if (isUserSignedIn)
                    {
                        return false;
                    }
                    else
                    {
                        return true;
                    }
                }
                else
                {
                    return true;
                }
            }
            else
                return false;
        }

        /// <summary>
        /// Takes the language part before the first '-' of the UI culture name: "ar-SA" gives "ar"
        /// and returns true, and "en-US" gives "en" and returns false. An empty culture name gives
        /// "" and returns false.
        /// </summary>
        public static bool IsRightToLeftCulture()
        {
            var culture = CultureInfo.CurrentUICulture.Name;
            var currLang = culture.Split(new[] { '-' })[0];
            switch (currLang)
            {
                case "ar":
                case "fa":
                case "div":
                case "syr":
                case "he":
                case "ur":
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Called when the page is navigated to.
        /// </summary>
        /// <param name="e">Event arguments.</param>
        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            // Logging is switched on for the time the page is shown and switched off again in
            // OnNavigatedFrom.
            NacLogger.Activate();

            // There are 2 languages for serbian latin. The one defined in OS is les used by SDK. Hence changing it explicitly.
            if (System.Globalization.CultureInfo.CurrentUICulture.Name.Contains("sr-Latn-CS"))
            {
                // Both the formatting culture and the UI culture of the thread are replaced before
                // Language is read on the next lines, so the page language follows the
                // replacement.
                var myCultureInfo = new System.Globalization.CultureInfo("sr-Latn-RS");

                System.Threading.Thread.CurrentThread.CurrentCulture = myCultureInfo;
                System.Threading.Thread.CurrentThread.CurrentUICulture = myCultureInfo;
            }

            // Setting Language from the culture name makes the page's bindings format text for
            // that culture.
            Language = System.Windows.Markup.XmlLanguage.GetLanguage(CultureInfo.CurrentUICulture.Name);
            //Rightalign Labels and Textboxes, for languages like arabic which uses right to left
            if (IsRightToLeftCulture())
            {
                // Set before any view is added, so every hosted view inherits the right-to-left
                // flow.
                FlowDirection = System.Windows.FlowDirection.RightToLeft;
            }

            // While initializing, we also determine which view needs to be shown.        
            if (_isNewPageInstance)
            {
                // Close, if mandatory fields are not provided by the app developer.
                if (!ClientConfig.areMandatoryFieldsValid())
                    Close();
                // The view model is created only on the first navigation of this instance. Later
                // navigations keep using it together with its initialised sections.
                _viewModel = new MasterViewModel();

                // When the app sends invalid package name or signature to Noa via e.g. NoaManager.GetApiAccess()
                // or any API that uses the appconfig.json file 
                _viewModel.InvalidClientConfigurationDetectedEvent += delegate(ErrorData error)
                    {
                        // If this is an automatic NOA SDK silent sign-in, then all we should do here is close the UI quietly
                        // and fire a dummy sign-in response. This is because automatic sign-ins are requested by NOA SDK internals,
                        // not by the app.
                        if (_isSDKSilentSignInProgress)
                        {
                            // The completion handler is unsubscribed so it cannot run for this
                            // sign-in after the page has closed.
                            NoaEngine.Instance.SdkSilentSignInCompleted -= OnSdkSilentSignInCompleted;
                            _isSDKSilentSignInProgress = false;
                            Close();
                        }
                        else
                        {
                            NoaEngine.Instance.FireSignInResponse(error, null);
                            Close();
                        }
                    };

                // Set before any view is created, so each view inherits the shared view model as
                // its DataContext.
                DataContext = _viewModel;

                // Panels "0", "1" and "5" all open IDPGatheringScreen, and only PageToShow differs
                // between them. It decides what NavigateFromIDPGatheringScreen shows next. A
                // missing key or any other value adds no view.
                if (NavigationContext.QueryString.ContainsKey("panel"))
                {
                    switch (NavigationContext.QueryString["panel"])
                    {
                        case "0":  
                            _viewModel.PageToShow = (int)PageToShowOnIdpProcurement.Landing_Or_AllPurpose;
                            UpdateView(NoaUiInternal.IDPGatheringScreen);
                            break;
                        case "1": 
                            _viewModel.PageToShow = (int)PageToShowOnIdpProcurement.ConfirmPassword;
                            UpdateView(NoaUiInternal.IDPGatheringScreen);
                            break;
                        case "2":
                            UpdateView(NoaUiInternal.AccountManagement);
                            break;
                        case "3":
                            UpdateView(NoaUiInternal.WeCare);
                            break;
                        case "4":
                            UpdateView(NoaUiInternal.UpdatePassword);
                            break;
                        case "5":
                            _viewModel.PageToShow = (int)PageToShowOnIdpProcurement.Reauthentication;
                            UpdateView(NoaUiInternal.IDPGatheringScreen);
                            break;
                        case "6":
                            UpdateView(NoaUiInternal.TermsUpdate);
                            break;
                        default:
                            break;
                    }
                }
            }
            else
            {
                // Page was resumed from tombstone state.

                bool invalidateToken = false;
                // Panel "5" is the reauthentication panel, so a resumed page for that panel asks
                // the silent sign-in to invalidate the token.
                if (NavigationContext.QueryString.ContainsKey("panel") && NavigationContext.QueryString["panel"] == "5")
                {
                    invalidateToken = true;
                }
                // The result comes back through OnSdkSilentSignInCompleted, which decides whether
                // the restored views stay open.
                PerformSignIn(invalidateToken);
            }

            // Cleared after either branch so that every later navigation to this instance takes
            // the resume path.
            this._isNewPageInstance = false;
            base.OnNavigatedTo(e);
        }

        /// <summary>
        /// GoBack(true) returns true when a view handled the key or a previous view was shown, and
        /// then the key is cancelled. Otherwise the base handler lets the framework navigate away
        /// from the page, while Close has already reset the engine flags without navigating itself.
        /// </summary>
        protected override void OnBackKeyPress(System.ComponentModel.CancelEventArgs e)
        {
            if (GoBack(true))
            {
                e.Cancel = true;
                return;
            }
            base.OnBackKeyPress(e);
        }

        protected override void OnNavigatedFrom(NavigationEventArgs e)
        {
            // Ends the logging started in OnNavigatedTo.
            NacLogger.Deactivate();

            // Only the open flag is reset here; Close resets the other engine state.
            NoaEngine.Instance.IsSDKUiOpen = false;
            base.OnNavigatedFrom(e);
        }

        /// <summary>
        /// Collapses any text selection in the given box to zero length. Senders that are not
        /// TextBox, or a box with nothing selected, are left unchanged.
        /// </summary>
        internal void PasswordTextBoxSelectionChanged(object sender)
        {
            TextBox text = sender as TextBox;
            if (text != null && text.SelectionLength > 0)
            {
                text.SelectionLength = 0;
            }
        }

#endregion PageBase

#region Helpers

        /// <summary>
        /// Refreshes the engine's light-theme flag from the current theme, marks the UI as open,
        /// then returns the cached view for the requested value or creates it. InitializeViewModel
        /// runs only when a view is created, so a cached view keeps its view-model state. Only
        /// AccountManagement, UpdatePassword and PasswordValidationPage pass fromSettingsApp, and
        /// it is true when the app resources contain the "FromSettingsApp" key. An unhandled value
        /// returns null.
        /// </summary>
        private UserControl GetUiControl(NoaUiInternal noaUiInternal, bool createNewViewModel = true)
        {
            UserControl control = null;
            bool fromSettingsApp = false;
            // The theme resource is unboxed directly, so it must exist in the page resources and
            // hold a Visibility.
            var resource = (Visibility)Resources["PhoneLightThemeVisibility"];

            if (resource == Visibility.Visible)
            {
                NoaEngine.Instance.IsLightTheme = true;
            }
            else
            {
                NoaEngine.Instance.IsLightTheme = false;
            }

            NoaEngine.Instance.IsSDKUiOpen = true;

            switch (noaUiInternal)
            {
                case NoaUiInternal.LandingScreen:
                    if (_landingScreen == null)
                    {
                        _viewModel.InitializeViewModel(NoaUiInternal.LandingScreen, createNewViewModel, false);
                        _landingScreen = new LandingScreen(this);
                    }
                    control = _landingScreen;
                    break;
                case NoaUiInternal.SignInNormal:
                    if (_signInNormal == null)
                    {
                        _viewModel.InitializeViewModel(NoaUiInternal.SignInNormal, createNewViewModel, false);
                        _signInNormal = new SignInNormal(this);
                    }
                    control = _signInNormal;
                    break;
                case NoaUiInternal.CreateAccount:
                    if (_createAccount == null)
                    {
                        _viewModel.InitializeViewModel(NoaUiInternal.CreateAccount, createNewViewModel, false);
                        _createAccount = new CreateAccount(this);
                    }
                    control = _createAccount;
                    break;
                case NoaUiInternal.SignInUserExists:
                    if (_signInUserExists == null)
                    {
                        _viewModel.InitializeViewModel(NoaUiInternal.SignInUserExists, createNewViewModel, false);
                        _signInUserExists = new SignInUserExists(this);
                    }
                    control = _signInUserExists;
                    break;
                case NoaUiInternal.RecoverPassword:
                    if (_recoverPassword == null)
                    {
                        _viewModel.InitializeViewModel(NoaUiInternal.RecoverPassword, createNewViewModel, false);
                        _recoverPassword = new RecoverPassword(this);
                    }
                    control = _recoverPassword;
                    break;
                case NoaUiInternal.IdpSignInNormal:
                    if (_idpSignInNormal == null)
                    {
                        _viewModel.InitializeViewModel(NoaUiInternal.IdpSignInNormal, createNewViewModel, false);
                        _idpSignInNormal = new IdpSignInNormal(this);
                    }
                    control = _idpSignInNormal;
                    break;
                case NoaUiInternal.ShadowAccountConsentPage:
                    if (_shadowAccountConsentPage == null)
                    {
                        _viewModel.InitializeViewModel(NoaUiInternal.ShadowAccountConsentPage, createNewViewModel, false);
                        _shadowAccountConsentPage = new ShadowAccountConsentPage(this);
                    }
                    control = _shadowAccountConsentPage;
                    break;
                case NoaUiInternal.LinkAccountPage:
                    if (_linkAccountPage == null)
                    {
                        _viewModel.InitializeViewModel(NoaUiInternal.LinkAccountPage, createNewViewModel, false);
                        _linkAccountPage = new LinkAccountPage(this);
                    }
                    control = _linkAccountPage;
                    break;
                case NoaUiInternal.WeCare:
                    if (_weCare == null)
                    {
                        _viewModel.InitializeViewModel(NoaUiInternal.WeCare, createNewViewModel, false);
                        _weCare = new WeCare(this);
                    }
                    control = _weCare;
                    break;
                case NoaUiInternal.AccountManagement:
                    if (_accountManagement == null)
                    {
                        if (Application.Current.Resources.Contains("FromSettingsApp"))
                        {
                            fromSettingsApp = true;
                        }
                        _viewModel.InitializeViewModel(NoaUiInternal.AccountManagement, createNewViewModel, fromSettingsApp);
                        _accountManagement = new AccountManagement(this);
                    }
                    control = _accountManagement;
                    break;
                case NoaUiInternal.UpdatePassword:
                    if (Application.Current.Resources.Contains("FromSettingsApp"))
                    {
                        fromSettingsApp = true;
                    }

                    if (_updatePassword == null)
                    {
                        _viewModel.InitializeViewModel(NoaUiInternal.UpdatePassword, createNewViewModel, fromSettingsApp);
                        _updatePassword = new UpdatePassword(this);
                    }
                    control = _updatePassword;
                    break;
                case NoaUiInternal.PasswordValidationPage:
                    if (Application.Current.Resources.Contains("FromSettingsApp"))
                    {
                        fromSettingsApp = true;
                    }

                    // In AllPurposeScreen mode the welcome-back state is set before the view
                    // exists. On an IO error the page responds and closes, and the method returns
                    // null so UpdateView adds nothing.
                    if (_viewModel.PageMode == NoaUiInternal.AllPurposeScreen)
                    {
                        var error = NoaEngine.Instance.SetWelcomeBackState(true);
                        if (error != null && error.IsIOError())
                        {
                            // This scenario occurs when IDP Procurement is called.
                            // PasswordValidationPage is called from within IdpGatheringScreen
                            // Now until IdpGatheringScreen is completed, application does not own Noa's Dispatcher. 
                            // So while resurrecting/Surrogate scenarios or any io operation involving persistent data, application cannot read its own data.
                            // Hence we respond and close here.
                            NoaEngine.Instance.FireSignInResponse(error, null);
                            Close();
                            return null;
                        }
                    }

                    if (_validatePassword == null)
                    {
                        _viewModel.InitializeViewModel(NoaUiInternal.PasswordValidationPage, createNewViewModel, fromSettingsApp);
                        _validatePassword = new PasswordValidationPage(this);
                    }
                    control = _validatePassword;
                    break;
                case NoaUiInternal.TermsUpdate:
                    if (_termsUpdate == null)
                    {
                        _viewModel.InitializeViewModel(NoaUiInternal.TermsUpdate, createNewViewModel, false);
                        _termsUpdate = new TermsUpdate(this);
                    }
                    control = _termsUpdate;
                    break;
                case NoaUiInternal.IDPGatheringScreen:
                    if (_idpGatheringScreen == null)
                    {
                        _viewModel.InitializeViewModel(NoaUiInternal.IDPGatheringScreen, createNewViewModel, false);
                        _idpGatheringScreen = new IDPGatheringScreen(this);
                    }
                    control = _idpGatheringScreen;
                    break;
                case NoaUiInternal.WebFlow:
                    if (_webFlow == null)
                    {
                        _viewModel.InitializeViewModel(NoaUiInternal.WebFlow, createNewViewModel, false);
                        _webFlow = new WebFlow(this);
                    }
                    control = _webFlow;
                    break;

                default:
                    break;
            }
            return control;
        }

        /// <summary>
        /// Helper method to update the view.
        /// </summary>
        /// <param name="uc">View to put on display.</param>
        private void UpdateViewPrivate(UserControl uc)
        {
            // Each view switch is logged under "use_navpat" with the screen name NacLogger derives
            // from the control.
            var logEntryUN = new Dictionary<string, string>();
            logEntryUN.Add("use_navpat_screenname", NacLogger.GetScreenName(uc));
            NacLogger.Log("use_navpat", logEntryUN);

            // The engine's VisibleUi and _currentUi are set together, so both always refer to the
            // same view. Callers remove the previous view from LayoutRoot before this runs,
            // because a UserControl can have only one parent.
            _currentUi = (UserControl)(NoaEngine.Instance.VisibleUi = uc);
            LayoutRoot.Children.Add(uc);
            // A view that is already on the stack is not pushed again, so showing it once more
            // does not create a duplicate entry.
            if (!_viewStack.Contains(uc))
            {
                _viewStack.Push(uc);
            }

            
        }

        /// <summary>
        /// The progress overlay is posted to the dispatcher so the view-model changes happen on the
        /// UI thread. The flag is set and the completion handler subscribed before SignIn is
        /// called, so a completion raised during that call is still handled.
        /// </summary>
        private void PerformSignIn(bool invalidateToken = false)
        {
            // deploy the overlay canvas showing a progress indicator 

            Deployment.Current.Dispatcher.BeginInvoke(delegate
            {
              // StringLibrary.A187 is the message shown on the overlay during the silent sign-in.
              _viewModel.ProgressBarMessage = StringLibrary.A187;
              _viewModel.IsOperationInProgress = true;
              _viewModel.IsOverlayCanvasVisible = true;
            });

            _isSDKSilentSignInProgress = true;
            NoaEngine.Instance.SdkSilentSignInCompleted += OnSdkSilentSignInCompleted;

            NoaEngine.Instance.SignIn(invalidateToken);
        }

        /// <summary>
        /// One-shot handler: it unsubscribes and clears the flag first, then moves to the UI thread
        /// because it changes views and the view model. A null data means success. With a pending
        /// terms check it shows TermsUpdate, or reloads it if it is already visible. Otherwise it
        /// either reports the signed-in account and closes, when a sign-in flow is on the stack, or
        /// reloads the current view.
        /// </summary>
        private void OnSdkSilentSignInCompleted(ErrorData data)
        {
            NoaEngine.Instance.SdkSilentSignInCompleted -= OnSdkSilentSignInCompleted;
            _isSDKSilentSignInProgress = false;

            Deployment.Current.Dispatcher.BeginInvoke(delegate
            {
                if (data == null)
                {
                    if (NoaEngine.Instance.TosCheckOnSdkSilentSignIn)
                    {
                        if ((_currentUi as TermsUpdate) == null)
                        {
                            UpdateView(NoaUiInternal.TermsUpdate);
                        }
                        else
                        {
                            NoaEngine.Instance.IsSDKUiOpen = true;
                            ((INavigation)_currentUi).HandleUiReloaded();
                        }
                        // The terms-check flag is consumed here, so the next silent sign-in does
                        // not show TermsUpdate again unless the engine sets the flag once more.
                        NoaEngine.Instance.TosCheckOnSdkSilentSignIn = false;
                        _viewModel.IsOperationInProgress = false;
                        _viewModel.IsOverlayCanvasVisible = false;
                    }
                    else
                    { 
                        if (IsASignInTriggeringFlow(true))
                        {
                            NoaEngine.Instance.FireSignInResponse(null, PersistentDataHandler.Instance.Session.Account);
                            Close();
                        }
                        else
                        {
                            NoaEngine.Instance.IsSDKUiOpen = true;
                            _viewModel.IsOperationInProgress = false;
                            _viewModel.IsOverlayCanvasVisible = false;
                            ((INavigation)_currentUi).HandleUiReloaded();
                        }
                    }
                }
                else
                {
                    // The error code is compared exactly and case-sensitively with the literal. In
                    // that case a new ErrorData with the same code is reported to the app before
                    // the page closes.
                    if (data != null && data.ErrorCode.Equals(@"Device out of memory"))
                    {
                        NoaEngine.Instance.FireSignInResponse(new ErrorData(@"Device out of memory", null, null), null);
                        Close();
                        return;
                    }

                    // When a sign-in flow is on the stack the error is not reported. The current
                    // view is reloaded with the overlay hidden, so the user can sign in from it.
                    if (IsASignInTriggeringFlow(false))
                    {
                        NoaEngine.Instance.IsSDKUiOpen = true;
                        _viewModel.IsOperationInProgress = false;
                        _viewModel.IsOverlayCanvasVisible = false;
                        ((INavigation)_currentUi).HandleUiReloaded();
                        return;
                    }

                    // Account management opened from the settings app stays open with the progress
                    // overlay hidden.
                    if (_accountManagement != null && Application.Current.Resources.Contains("FromSettingsApp"))
                    {
                        NoaEngine.Instance.IsSDKUiOpen = true;
                        _viewModel.IsOperationInProgress = false;
                        _viewModel.IsOverlayCanvasVisible = false;
                        return;
                    }

                    // For "errorNotSignedIn" the page stays open and the progress state is
                    // cleared, but the overlay canvas is left visible.
                    if (data.ErrorCode.Equals("errorNotSignedIn"))
                    {
                        NoaEngine.Instance.IsSDKUiOpen = true;
                        _viewModel.IsOperationInProgress = false;
                        _viewModel.IsOverlayCanvasVisible = true;                                                
                        return;
                    }

                    // Any other error closes the page without firing a sign-in response.
                    Close();
                }

            });
        }

        /// <summary>
        /// Finds which cached view the control is by reference, sets that field to null so the next
        /// GetUiControl builds a fresh instance, and destroys the matching view-model section. Only
        /// the first matching field is handled, and a control that matches no field is ignored.
        /// </summary>
        private void ClearUiFromMemory(UserControl uc)
        {
            if (uc == _landingScreen)
            {
                _landingScreen = null;
                _viewModel.DestructViewModel(NoaUiInternal.LandingScreen);
            }
            else if (uc == _signInNormal)
            {
                _signInNormal = null;
                _viewModel.DestructViewModel(NoaUiInternal.SignInNormal);
            }
            else if (uc == _createAccount)
            {
                _createAccount = null;
                _viewModel.DestructViewModel(NoaUiInternal.CreateAccount);
            }
            else if (uc == _signInUserExists)
            {
                _signInUserExists = null;
                _viewModel.DestructViewModel(NoaUiInternal.SignInUserExists);
            }
            else if (uc == _recoverPassword)
            {
                _recoverPassword = null;
                _viewModel.DestructViewModel(NoaUiInternal.RecoverPassword);
            }
            else if (uc == _idpSignInNormal)
            {
                _idpSignInNormal = null;
                _viewModel.DestructViewModel(NoaUiInternal.IdpSignInNormal);
            }
            else if (uc == _shadowAccountConsentPage)
            {
                _shadowAccountConsentPage = null;
                _viewModel.DestructViewModel(NoaUiInternal.ShadowAccountConsentPage);
            }
            else if (uc == _linkAccountPage)
            {
                _linkAccountPage = null;
                _viewModel.DestructViewModel(NoaUiInternal.LinkAccountPage);
            }
            else if (uc == _weCare)
            {
                _weCare = null;
                _viewModel.DestructViewModel(NoaUiInternal.WeCare);
            }
            else if (uc == _accountManagement)
            {
                _accountManagement = null;
                _viewModel.DestructViewModel(NoaUiInternal.AccountManagement);
            }
            else if (uc == _updatePassword)
            {
                _updatePassword = null;
                _viewModel.DestructViewModel(NoaUiInternal.UpdatePassword);
            }
            else if (uc == _validatePassword)
            {
                _validatePassword = null;
                _viewModel.DestructViewModel(NoaUiInternal.PasswordValidationPage);
            }
            else if (uc == _termsUpdate)
            {
                _termsUpdate = null;
                _viewModel.DestructViewModel(NoaUiInternal.TermsUpdate);
            }
            else if (uc == _idpGatheringScreen)
            {
                _idpGatheringScreen = null;
                _viewModel.DestructViewModel(NoaUiInternal.IDPGatheringScreen);
            }
            else if (uc == _webFlow)
            {
                _webFlow = null;
                _viewModel.DestructViewModel(NoaUiInternal.WebFlow);
            }
        }

        /// <summary>
        /// Posted to the dispatcher so the view switch runs on the UI thread. CloseUI(Nothing)
        /// first takes the gathering screen off the stack and releases it, and then PageToShow
        /// chooses the next view. For Landing_Or_AllPurpose, a user who has not been welcomed and
        /// has a known pre-account user name gets PasswordValidationPage in AllPurposeScreen mode.
        /// Otherwise the user gets LandingScreen when identity-provider partners are present, or
        /// SignInNormal when they are not.
        /// </summary>
        internal void NavigateFromIDPGatheringScreen(bool IdpPartnersPresent)
        {
            Deployment.Current.Dispatcher.BeginInvoke(delegate
            {
                CloseUI(CloseParentAction.Nothing);
                switch (_viewModel.PageToShow)
                {
                    case (int)PageToShowOnIdpProcurement.None:
                        Close();
                        break;

                    case (int)PageToShowOnIdpProcurement.Landing_Or_AllPurpose:
                        if (!NoaEngine.Instance.HasWelcomedUser && NoaEngine.Instance.PreAccountData != null &&
                            !string.IsNullOrEmpty(NoaEngine.Instance.PreAccountData.UserName))
                        {
                            // PageMode is set before UpdateView because GetUiControl reads it when
                            // it builds PasswordValidationPage.
                            _viewModel.PageMode = NoaUiInternal.AllPurposeScreen;
                            UpdateView(NoaUiInternal.PasswordValidationPage);
                        }
                        else if (IdpPartnersPresent)
                        {
                            UpdateView(NoaUiInternal.LandingScreen);
                        }
                        else
                        {
                            UpdateView(NoaUiInternal.SignInNormal);
                        }
                        break;

                    case (int)PageToShowOnIdpProcurement.ConfirmPassword:
                        _viewModel.PageMode = NoaUiInternal.ConfirmPassword;
                        UpdateView(NoaUiInternal.PasswordValidationPage);
                        break;
                    case (int)PageToShowOnIdpProcurement.Reauthentication:
                        _viewModel.PageMode = NoaUiInternal.ReAuthentication;
                        UpdateView(NoaUiInternal.PasswordValidationPage);
                        break;
                    default:
                        Close();
                        break;
                }

            });
        }

        /// <summary>
        /// Pops the top view, removes it from the layout and releases it. If the stack is then
        /// empty it returns at once and ignores the action. Otherwise the view now on top becomes
        /// _currentUi and the action runs against it: Back steps back from it through GoBack, and
        /// Close closes the page.
        /// </summary>
        internal void CloseUI(CloseParentAction action, bool signInButtonEnabled = true)
        {
            UserControl current = _viewStack.Pop();
            _currentUi = current;
            LayoutRoot.Children.Remove(current);
            ClearUiFromMemory(current);

            if (_viewStack.Count == 0)
            {
                return;
            }

            _currentUi = _viewStack.Peek();

            switch (action)
            {
                case CloseParentAction.Back:
                    GoBack();
                    break;
                case CloseParentAction.Close:
                    Close();
                    break;
                case CloseParentAction.Nothing:
                    // Nothing restores the uncovered view to enabled and fully opaque, and resets
                    // the system tray to the theme background.
                    _currentUi.IsEnabled = true;
                    _currentUi.Opacity = 1;
                    // The first application bar button is cast directly, so the page must have an
                    // ApplicationBar whose first button is an ApplicationBarIconButton.
                    var signInButton = (ApplicationBarIconButton)this.ApplicationBar.Buttons[0];
                    signInButton.IsEnabled = signInButtonEnabled;
                    SystemTray.SetBackgroundColor(this, (Color)Resources["PhoneBackgroundColor"]);
                    break;
                default:
                    break;
            }
        }

#endregion Helpers

#region CodeReviewChanges

        /// <summary>
        /// On full-HD screens the Connecting text is reduced to 80 percent, so a size of 30 becomes
        /// 24. Each call scales the current size again, and this file calls it only from the
        /// constructor.
        /// </summary>
        private void AdjustFontSizeBasedOnResolution()
        {
            var resHelper = new ResolutionHelper();
            if (resHelper.IsFullHD)
            {
                Connecting.FontSize *= 0.8;
            }
        }
#endregion
    }
}
