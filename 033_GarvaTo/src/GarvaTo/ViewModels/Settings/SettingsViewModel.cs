/*
 * Builds the settings screen as a list of SettingsListItem rows and exposes the commands those
 * rows run. Which rows appear depends on platform, account state, store configuration and device
 * memory. RefreshSettingsList assembles a fresh list and swaps it into SettingsList through the
 * dispatcher. The constructor, ResumeHookAsync, sign-in success and sign-out all call it, so the
 * rows follow each change of account state. SignInCommand's outcome is routed to the overridden
 * authentication handlers, which clear IsSigningIn and, on success, rebuild the list through
 * ResetSignin. The navigation commands either show another view model or open a web page.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using Cirrious.MvvmCross.Plugins.WebBrowser;
using Cirrious.MvvmCross.ViewModels;
using GarvaTo.Features;
using GarvaTo.Features.Account;
using GarvaTo.Features.Account.Subscriptions;
using GarvaTo.Features.Account.Taste;
using GarvaTo.Features.Analytics;
using GarvaTo.Features.ClientSpecific;
using GarvaTo.Features.Diagnostics;
using GarvaTo.Features.Environment;
using GarvaTo.Features.Extensions;
using GarvaTo.Features.Preferences;
using GarvaTo.Features.Startup;
using GarvaTo.Features.UserHistory;
using GarvaTo.Features.Utilities.Collections;
using GarvaTo.Strings;
using Nokia.Music.Types;
using GarvaTo.ViewModels.Models;
using GarvaTo.ViewModels.Payments;
using GarvaTo.Commands;
using Cirrious.MvvmCross.Plugins.Messenger;
using GarvaTo.Features.UserHistory.Schema;

namespace GarvaTo.ViewModels.Settings
{
    public class SettingsViewModel : BaseViewModel
    {
        private readonly IClientSettings _clientSettings;
        private readonly IAnalyticsSettings _analyticsSettings;
        private readonly IDeviceDetails _deviceDetails;
        private readonly System.Threading.SemaphoreSlim _semaphore = new System.Threading.SemaphoreSlim(1);
        private readonly IMvxWebBrowserTask _webBrowserTask;
        private readonly IEnhancedLogging _enhancedLogging;
        private readonly IAccount _account;
        private readonly IFavouritiZer _favouritiZer;
        private readonly ILanguageSelectionModel _language;
        private readonly IAnalyticsProperties _analyticsProperties;
        private readonly ICurrentStoreConfiguration _storeConfiguration;
        private readonly ISubscriptions _subscriptions;
        private readonly IAppInitialisation _appInitialisation;
        private readonly IMvxMessenger _messenger;

        /// <summary>
        /// The view binds to this collection. In this class its contents are only replaced as a
        /// whole, by RefreshSettingsList, never edited row by row.
        /// </summary>
        public OptimisedObservableCollection<SettingsListItem> SettingsList { get; private set; }

        public SettingsViewModel(
            IAnalyticsSettings analyticsSettings, IMvxWebBrowserTask webBrowserTask, IEnhancedLogging enhancedLogging,
            IAccount account, IFavouritiZer favouritiZer, ILanguageSelectionModel language, IAnalyticsProperties analyticsProperties,
            ICurrentStoreConfiguration storeConfiguration, IClientSettings clientSettings, IDeviceDetails deviceDetails,
            ISubscriptions subscriptions, IAppInitialisation appInitialisation, IMvxMessenger messenger)
        {
            _analyticsSettings = analyticsSettings;
            _webBrowserTask = webBrowserTask;
            _enhancedLogging = enhancedLogging;
            _account = account;
            _favouritiZer = favouritiZer;
            _language = language;
            _analyticsProperties = analyticsProperties;
            _storeConfiguration = storeConfiguration;
            _clientSettings = clientSettings;
            _deviceDetails = deviceDetails;
            _subscriptions = subscriptions;
            _appInitialisation = appInitialisation;
            _messenger = messenger;

            this.SettingsList = new OptimisedObservableCollection<SettingsListItem>();
            this.SettingsList.SetDispatcher(Dispatcher); //important to set this BEFORE its filled with data
            
            // Builds the first list from the account state known at construction. ResumeHookAsync
            // rebuilds it once languages and the base resume have finished.
            RefreshSettingsList();
        }

        private void RefreshSettingsList()
        {
            // The title is set again on every rebuild, outside the semaphore.
            ViewTitle = Translation.C_SettingsViewTitle;
            try
            {
                // The semaphore has a count of one, so only one rebuild runs at a time; calls from
                // the constructor, resume, sign-in and sign-out all end up here. Wait blocks the calling
                // thread.
                _semaphore.Wait();
                // Rows are gathered in a plain list so the bound collection changes in one
                // ReplaceWith call rather than one Add per row. The order of the Add calls is the
                // display order.
                var settingsList = new List<SettingsListItem>();
                // Sign-in needs a non-Subscriber, while My Account and Sign out need a Subscriber,
                // so sign-in never appears alongside those two.
                if (ShowSignInButton) settingsList.Add(new SettingsListItem(Translation.C_SigninLink, Translation.WP_SettingsViewSignupSubtext, NavigationControl.SigninButton, "SettingsSignInLink", SignInCommand));
                if (ShowMyAccountButton) settingsList.Add(new SettingsListItem(Translation.C_AccountView, Translation.WP_SettingsViewAccountSubtext, NavigationControl.AccountViewButton, "SettingsMyAccountLink", MyAccountNavigateCommand));
                // ShowVoucherLink always returns false, so this row is never added on any
                // platform.
                if (ClientDetails.Platform != Platform.iOS && ShowVoucherLink) settingsList.Add(new SettingsListItem(Translation.C_VoucherHeading, string.Empty, NavigationControl.MyAccountVoucherAccept, "voucherbutton", VoucherNavigateCommand)); //voucher button 
                
                // The audio-quality row needs both the store's high-quality flag and a device that
                // is not low-memory. Its subtext is computed now, so it only changes on the next
                // rebuild.
                if (_storeConfiguration.IsHighQualityAudioEnabled && (!ClientDetails.IsLowMemoryDevice)) settingsList.Add(new SettingsListItem(Translation.C_SettingsAudioQualityHeading, AudioQualitySubHeader, NavigationControl.AudioQualityView, "audioquality", HQAudioNavigateCommand));
                
                if (ShowMixLanguageSelection) settingsList.Add(new SettingsListItem(Translation.C_SettingsLanguagesTitle, Translation.WP_SettingsViewLanguagesSubtext, NavigationControl.ClientLanguagesView, "languagesbutton", LanguagesNavigateCommand));
                // Feedback and Help are skipped on Android. The feedback row carries the
                // platform's address from GetUserVoiceUri as its CommandParam.
                if (ClientDetails.Platform != Platform.Android) settingsList.Add(new SettingsListItem(Translation.C_SettingsViewFeedbackTitle, Translation.WP_SettingsViewFeedbackSubtext, NavigationControl.NpsView, "feedbackbutton", NpsNavigateCommand, GetUserVoiceUri()));
                if (ClientDetails.Platform != Platform.Android) settingsList.Add(new SettingsListItem(Translation.C_SettingsViewHelpTitle, Translation.WP_SettingsViewHelpSubtext, NavigationControl.SupportWebsite, "HelpButton", HelpNavigateCommand));
               
                // About is the only row added without a condition, and Version is formatted into
                // its subtext.
                settingsList.Add(new SettingsListItem(Translation.C_SettingsViewAboutTitle, string.Format(Translation.WP_SettingsViewAboutSubtext, Version), NavigationControl.AboutWebsite, "aboutbutton", AboutNavigateCommand));
                
                // ShowUserVoiceButton always returns false, so this row is never added.
                if (ShowUserVoiceButton) settingsList.Add(new SettingsListItem(Translation.C_FeedbackUservoiceHeading, string.Empty, NavigationControl.ClientUserVoice, "UserVoiceButton", UserVoiceCommand, GetUserVoiceUri()));                
                // Sign out is the only row that passes showDisclosure false. Example: a Subscriber
                // on Android, with high-quality audio enabled, a normal-memory device and at least
                // one territory language, gets five rows: My Account, Audio quality, Languages,
                // About and Sign out.
                if (ShowSignOutButton) settingsList.Add(new SettingsListItem(Translation.C_SignoutButton, Translation.WP_SettingsViewSignoutSubtext, NavigationControl.SignOutButton, "SettingsSignOutLink", SignOutCommand, null, false));
                
                // The swap goes through Dispatcher.ToUi so the bound collection is changed via the
                // UI dispatcher. Callers such as ResumeHookAsync reach this point after awaits.
                Dispatcher.ToUi(() => SettingsList.ReplaceWith(settingsList));
            }
            finally
            {
                _semaphore.Release();
            }
        }

        /// <summary>
        /// Chooses a feedback forum address by platform. Any platform other than the three checked
        /// gets the same address as Android.
        /// </summary>
        public string GetUserVoiceUri()
        {
            if (ClientDetails.Platform == Platform.iOS) return "http://feedback.example/forums/282296-beta-for-ios";
            if (ClientDetails.Platform == Platform.Android) return "http://feedback.example/forums/282295-beta-for-android";
            if (ClientDetails.Platform == Platform.WindowsPhone) return "http://feedback.example/forums/233745-windows-phone";
            
            return "http://feedback.example/forums/282295-beta-for-android";
        }

        public override NavigationPage NavigationPageName { get { return NavigationPage.SettingsView; } }

        /// <summary>
        /// Each command getter in this class builds a new command on every read, so two reads give
        /// two distinct instances. None of them keeps state of its own.
        /// </summary>
        public ICommand AboutNavigateCommand
        {
            get { return new MvxCommand(() => ShowViewModel<AboutViewModel>()); }
        }

        public ICommand AudioQualityNavigateCommand
        {
            get { return new MvxCommand(() => ShowViewModel<AudioQualityViewModel>()); }
        }

        public ICommand LocationNavigateCommand
        {
            get { return new MvxCommand(() => ShowViewModel<LocationViewModel>()); }
        }

        public ICommand UserVoiceCommand
        {
            // Unlike the MvxCommand getters, this command takes a string parameter and passes it
            // straight to ShowUserVoicePage. A list row supplies that string as its CommandParam
            // from GetUserVoiceUri.
            get { return new Command<string>(ShowUserVoicePage); }
        }

        public void ShowUserVoicePage(string parameter) { _webBrowserTask.ShowWebPage(parameter); }

        private bool _allowUsageData;
        /// <summary>
        /// The setter has no equality check. It always writes through to the analytics settings and
        /// raises the change, even when ResumeHookAsync assigns the value it just read from those
        /// settings.
        /// </summary>
        public bool AllowUsageData
        {
            get { return _allowUsageData; }
            set
            {
                _allowUsageData = value;
                _analyticsSettings.MusicAnalyticsEnabled = _allowUsageData;
                RaisePropertyChanged(() => AllowUsageData);
            }
        }

        public bool UseMyLocation
        {
            // An unset location preference (null) reads as false.
            get { return ApplicationSettings.UseMyLocation ?? false; }
        }

        public ICommand HelpNavigateCommand
        {
            // The template and the platform are both handed to LinksHelper.FormatSettingsLink
            // before the page is opened.
            get { return new MvxCommand(() => { _webBrowserTask.ShowWebPage(LinksHelper.FormatSettingsLink("http://support.example/help?language={0}&country={1}&device={2}", ClientDetails.Platform)); }); }
        }

        public ICommand MyAccountNavigateCommand
        {
            get
            {
                return new MvxCommand(() =>
                    {
                        // The query string is built by plain concatenation when the command runs.
                        // Platform is appended through the enum's ToString, so it appears as the
                        // member name, for example iOS.
                        _webBrowserTask.ShowWebPage("https://api.example/1.x/redirects/profilemanager?client_id="
                                                    + _clientSettings.ConsumerKey + "&sessionid=" +
                                                    _analyticsProperties.SessionId + "&territory="
                                                    + _clientSettings.CountryCode + "&deviceid=" +
                                                    _deviceDetails.DeviceIdentifier + "&platform=" + ClientDetails.Platform);
                    });
            }
        }

        public ICommand NpsNavigateCommand
        {
            get { return new MvxCommand(() => ShowViewModel<NpsViewModel>()); }
        }

        public ICommand DebugNavigateCommand
        {
            get { return new MvxCommand(() => ShowViewModel<DebugViewModel>()); }
        }

        public IAsyncMusicCommand SignInCommand
        {
            get
            {
                // The flag is raised before the await, so the view shows progress while
                // authentication runs.
                return new AsyncCommand(async () =>
                                    {
                                        IsSigningIn = true; // And give the user a little feedback that the auth has started.


                        // Three outcomes are possible. A failure goes to
                        // HandleAuthenticationFailure, which clears IsSigningIn.
                        // ContinuationRequired runs neither handler here, so IsSigningIn stays
                        // true until a later success or failure handler resets it. Anything else
                        // counts as success.
                        var result = await _account.ToStateAsync(AccountStateRequirement.Subscriber); // authenticate
                        if (result.IsFailure)
                        {
                            HandleAuthenticationFailure(result);
                        }
                        else if (result.Status != AuthStatus.ContinuationRequired)
                        {
                            HandleAuthenticationSuccess();
                        }
                    });
            }
        }


        public IAsyncMusicCommand SignOutCommand
        {
            get
            {
                // Sign-out is handled by the base class through AccountSignOut; the list is then
                // rebuilt for the signed-out state, as ResetSignin does after a sign-in.
                return new AsyncCommand(async () => { await AccountSignOut(); ResetSignin(); });
            }
        }

        public ICommand LanguagesNavigateCommand
        {
            get { return new MvxCommand(() => ShowViewModel<LanguageSelectionViewModel>()); }
        }



        public ICommand HQAudioNavigateCommand
        {
            get { return new MvxCommand(() => ShowViewModel<AudioQualityViewModel>()); }
        }

        public ICommand SubscriptionNavigateCommand
        {
            get { return new MvxCommand(() => ShowViewModel<SubscriptionsViewModel>()); }
        }

        public ICommand VoucherNavigateCommand
        {
            get { return new MvxCommand(() => ShowViewModel<VouchersViewModel>()); }
        }

        public bool ShowVoucherLink
        {
            // Hiding Voucher link in the settings panel.
            get { return false; } 
        }

        /// <summary>
        /// AnySafe is a GarvaTo extension whose code is not shown here; its result is combined with
        /// the Subscriber check. ResumeHookAsync raises this property again after the languages
        /// have been initialised.
        /// </summary>
        public bool ShowMixLanguageSelection
        {
            // AnySafe is called on TerritoryLanguages, so the Languages entry appears only when
            // the territory has at least one language, and, as the other account entries, only to a signed-in
            // listener: the languages are the account's, so they go with a sign-out.
            get { return _account.AccountState == AccountState.Subscriber && _language.TerritoryLanguages.AnySafe(); }
        }

        /// <summary>
        /// This is the exact negation of ShowMyAccountButton and ShowSignOutButton, so each account
        /// state shows either sign-in or the two account rows.
        /// </summary>
        public bool ShowSignInButton
        {
            get { return _account.AccountState != AccountState.Subscriber; }
        }

        public bool ShowMyAccountButton
        {
            get { return _account.AccountState == AccountState.Subscriber; }
        }

        public bool ShowSignOutButton
        {
            get { return _account.AccountState == AccountState.Subscriber; }
        }

        public bool ShowUserVoiceButton
        {
            get { return false; }
        }

        public bool ShowSubscriptionButton
        {
            // The button shows when there is an active subscription or when an offering is
            // available. RefreshSettingsList does not consult it.
            get { return _subscriptions.ActiveSubscription != null || _subscriptions.OfferingAvailable; }
        }

        public bool ShowDebugButton
        {
            get { return false; }
        }

        private bool _isSigningIn = false;
        public bool IsSigningIn
        {
            get { return _isSigningIn; }
            // SetProperty stores the value and raises the change notification for IsSigningIn.
            set { SetProperty(ref _isSigningIn, value); }
        }

        public bool EnhancedLogging
        {
            get { return _enhancedLogging.IsEnhancedLoggingEnabled; }
            set
            {
                // True maps to Debug and false to Silent. The returned task is not awaited, and
                // every property is then announced as changed.
                _enhancedLogging.SetConfiguredLogLevelAsync(value ? Features.Utilities.Logging.LogLevel.Debug : Features.Utilities.Logging.LogLevel.Silent);
                RaiseAllPropertiesChanged();
            }
        }

        public string AudioQualitySubHeader
        {
            get
            {
                // Example: high quality on over Wi-Fi and off over cellular gives the subtext
                // format filled with the On text, then the Off text. Wi-Fi is always the first
                // argument and cellular the second.
                string wifiOption = ApplicationSettings.UseHighQualityOverWiFi
                                        ? Translation.WP_SettingsViewAudioQOn
                                        : Translation.WP_SettingsViewAudioQOff;
                string cellularOption = ApplicationSettings.UseHighQualityOverCellular
                                            ? Translation.WP_SettingsViewAudioQOn
                                            : Translation.WP_SettingsViewAudioQOff;
                return string.Format(Translation.WP_SettingsViewAudioQualitySubtext, wifiOption, cellularOption);
            }
        }

        public override async Task ResumeHookAsync(bool suppressNavigation = false)
        {
            // Language initialisation and the base resume run concurrently, and both must finish
            // before the list is rebuilt. If either throws, Task.WhenAll rethrows and the steps
            // below are skipped.
            var tasks = new List<Task>();
            tasks.Add(_language.InitialiseAsync());
            tasks.Add(base.ResumeHookAsync(suppressNavigation));

            await Task.WhenAll(tasks);

            // Territory languages may only now be loaded, so the Languages row's visibility is
            // announced again before the rebuild.
            RaisePropertyChanged(() => ShowMixLanguageSelection);

            // Copies the stored analytics choice into the bound toggle. The setter also writes the
            // same value back to the analytics settings.
            AllowUsageData = _analyticsSettings.MusicAnalyticsEnabled;
            RefreshSettingsList();
        }

        public override void HandleAuthenticationContinuationStart()
        {
            base.HandleAuthenticationContinuationStart();

            // Set after the base call so the progress indicator shows while a continued sign-in is
            // still pending.
            IsSigningIn = true;
        }

        public override void HandleAuthenticationSuccess()
        {
            base.HandleAuthenticationSuccess();

            // ResetSignin rebuilds the list for the Subscriber state before the signed-out marker
            // is cleared.
            ResetSignin();
            // Clearing HasSignedOut to null removes the stored signed-out marker once a sign-in
            // succeeds.
            ApplicationSettings.HasSignedOut = null;
        }

        private void ResetSignin()
        {
            // The three visibility properties are raised so any direct bindings update, and then
            // the list is rebuilt to match them.
            RaisePropertyChanged(() => ShowSignInButton);
            RaisePropertyChanged(() => ShowSignOutButton);
            RaisePropertyChanged(() => ShowMyAccountButton);

            IsSigningIn = false;

            RefreshSettingsList();
        }

        public override void HandleAuthenticationFailure(AuthResult result)
        {
            // The progress flag is cleared before the base handler runs, so it is already off
            // whatever the base handler does with the failure.
            IsSigningIn = false;
            base.HandleAuthenticationFailure(result);
        }
    }

    /// <summary>
    /// An immutable row description for the settings list. The constructor defaults give no command
    /// parameter and a disclosure indicator, and only the sign-out row in RefreshSettingsList
    /// overrides the indicator.
    /// </summary>
    public class SettingsListItem
    {
        public string Title { get; private set; }
        public string SubHeader { get; private set; }
        public ICommand Command { get; private set; }
        public object CommandParam { get; private set; }
        public NavigationControl NavigationControl { get; private set; }
        public string AutomationId { get; private set;  }
        public bool ShowDisclosure { get; private set; }

        public SettingsListItem(string title, string subheader, NavigationControl navigationControl, string automationId, ICommand command, object commandParam = null, bool showDisclosure = true)
        {
            Title = title;
            SubHeader = subheader;
            NavigationControl = navigationControl;
            AutomationId = automationId;
            Command = command;
            CommandParam = commandParam;
            ShowDisclosure = showDisclosure;
        }
    }
}
