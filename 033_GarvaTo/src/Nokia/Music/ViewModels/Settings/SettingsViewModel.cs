/*
 * Backs the settings screen: it exposes navigation commands, toggles for usage data, language and
 * enhanced logging, and sign-in and sign-out actions over the injected account, analytics, logging
 * and settings services. Sign-in runs through the account service, which moves the account toward
 * a signed-in state and hands the outcome to the authentication success or failure overrides.
 * Those overrides reset the shared IsSigningIn flag and refresh the sign-in and sign-out
 * visibility. ResumeHookAsync must run to load territory languages and copy the analytics flag
 * into AllowUsageData, because until it does the cached flag stays false.
 */
using Cirrious.CrossCore;
using Cirrious.MvvmCross.Plugins.WebBrowser;
using Cirrious.MvvmCross.ViewModels;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using Nokia.Music.Commands;
using Nokia.Music.Features;
using Nokia.Music.Features.Account;
using Nokia.Music.Features.Account.Taste;
using Nokia.Music.Features.Analytics;
using Nokia.Music.Features.ClientSpecific;
using Nokia.Music.Features.Diagnostics;
using Nokia.Music.Features.Extensions;
using Nokia.Music.Features.Preferences;
using Nokia.Music.Features.UserHistory;
using Nokia.Music.Features.Utilities;
using Nokia.Music.Features.Utilities.Logging;
using Nokia.Music.Features.UserHistory.Schema;

namespace Nokia.Music.ViewModels.Settings
{
    public class SettingsViewModel : BaseViewModel
    {
        #region Private Fields

        private readonly IApplicationSettings _applicationSettings;
        private readonly IAnalyticsSettings _analyticsSettings;
        private readonly IMvxWebBrowserTask _webBrowserTask;
        private readonly IEnhancedLogging _enhancedLogging;
        private readonly IAccount _account;
        private readonly IFavouritiZer _favouritiZer;
        private readonly ILanguageSelectionModel _language;
        private readonly IAnalyticsProperties _analyticsProperties;
        /// <summary>
        /// Cached copy of the analytics flag; false until ResumeHookAsync assigns it from
        /// _analyticsSettings.
        /// </summary>
        private bool _allowUsageData;
        /// <summary>
        /// Null until first set, so SelectedLanguage falls back to the stored setting and the
        /// setter can tell a first choice from a change.
        /// </summary>
        private string _selectedLanguage;
        /// <summary>
        /// Set true when sign-in starts and cleared by the authentication success and failure
        /// handlers; views bind to it through IsSigningIn.
        /// </summary>
        private bool _isSigningIn;

        #endregion

        #region Constructors

        public SettingsViewModel(
            IApplicationSettings applicationSettings,
            IAnalyticsSettings analyticsSettings,
            IMvxWebBrowserTask webBrowserTask,
            IEnhancedLogging enhancedLogging,
            IAccount account,
            IFavouritiZer favouritiZer,
            ILanguageSelectionModel language,
            IAnalyticsProperties analyticsProperties)
        {
            _applicationSettings = applicationSettings;
            _analyticsSettings = analyticsSettings;
            _webBrowserTask = webBrowserTask;
            _enhancedLogging = enhancedLogging;
            _account = account;
            _favouritiZer = favouritiZer;
            _language = language;
            _analyticsProperties = analyticsProperties;
        }

        #endregion

        #region Properties
        public override NavigationPage NavigationPageName
        {
            get
            {
                return NavigationPage.SettingsPage;
            }
        }

        /// <summary>
        /// Each navigation command getter builds a new command instance on every read, so callers
        /// should not rely on reference equality between reads.
        /// </summary>
        public ICommand AboutNavigateCommand
        {
            get
            {
                return new MvxCommand(() => ShowViewModel<AboutViewModel>());
            }
        }

        public ICommand LocationNavigateCommand
        {
            get
            {
                return new MvxCommand(() => ShowViewModel<LocationViewModel>());
            }
        }

        public ICommand UserVoiceCommand
        {
            get
            {
                return new Command<string>(ShowUserVoicePage);
            }
        }
        /// <summary>
        /// The command parameter is passed straight to the browser task as the page address, so the
        /// view must bind a full address.
        /// </summary>
        public void ShowUserVoicePage(string parameter)
        {
            _webBrowserTask.ShowWebPage(parameter);
        }

        /// <summary>
        /// Gets or sets a value indicating whether [allow usage data].
        /// </summary>
        public bool AllowUsageData
        {
            get
            {
                return _allowUsageData;
            }
            // The value is written through to the analytics service and change is raised on every
            // assignment, even when the value is unchanged.
            set
            {
                _allowUsageData = value;
                _analyticsSettings.MusicAnalyticsEnabled = _allowUsageData;
                RaisePropertyChanged("AllowUsageData");
            }
        }
        public bool UseMyLocation
        {
            // Reads through ApplicationSettings rather than the injected _applicationSettings;
            // there is no setter and no change notification, so views see updates only on a full
            // refresh.
            get
            {
                return ApplicationSettings.Value<bool>("UseMyLocationKey");
            }
        }
        public ICommand HelpNavigateCommand
        {
            get
            {
                return new MvxCommand(() => _webBrowserTask.ShowWebPage("http://link.example/garvato"));
            }
        }
        /// <summary>
        /// Gets the language options.
        /// </summary>
        public List<string> LanguageOptions
        {
            get
            {
                return new List<string>();
            }
        }

        /// <summary>
        /// Gets the music privacy navigate command.
        /// </summary>
        public ICommand MusicPrivacyNavigateCommand
        {
            get
            {
                return new MvxCommand(() => _webBrowserTask.ShowWebPage("http://www.example/privacy-music"));
            }
        }

        /// <summary>
        /// Gets the NPS navigate command.
        /// </summary>
        public ICommand NpsNavigateCommand
        {
            get
            {
                return new MvxCommand(() => ShowViewModel<NpsViewModel>());
            }
        }

        public IAsyncMusicCommand SignInCommand
        {
            get
            {
                // IsSigningIn is raised first so the view shows progress; a failure result goes to
                // HandleAuthenticationFailure and any other non-cancelled status to
                // HandleAuthenticationSuccess, both of which clear the flag.
                return new AsyncCommand(async () =>
                {
                    IsSigningIn = true;

                    var result = await _account.ToStateAsync(AccountStateRequirement.SignIn);

                    if (result.IsFailure)
                    {
                        HandleAuthenticationFailure(result);
                    }
                    else if(result.Status != AuthStatus.Cancelled)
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
                // The result of the state change is not inspected, and ShowSignInButton and
                // ShowSignOutButton are not raised here.
                return new AsyncCommand(async () =>
                {
                    await _account.ToStateAsync(AccountStateRequirement.SignedOut);
                });
            }
        }

        /// <summary>
        /// Gets the languages navigate command.
        /// </summary>
        public ICommand LanguagesNavigateCommand
        {
            get
            {
                return new MvxCommand(() => ShowViewModel<LanguageSelectionViewModel>());
            }
        }

        /// <summary>
        /// Gets or sets the selected language.
        /// </summary>
        public string SelectedLanguage
        {
            // Falls back to the persisted override while no value has been set in this instance.
            get
            {
                return _selectedLanguage ?? _applicationSettings.Value<string>("LanguageOverrideSelectionKey");
            }
            set
            {
                // Compares against the field, not the getter, so assigning the already-persisted
                // value on a fresh instance still writes it and raises change.
                if (_selectedLanguage != value)
                {
                    var oldValue = _selectedLanguage;
                    _selectedLanguage = value;
                    _applicationSettings.PutValue("LanguageOverrideSelectionKey", _selectedLanguage);
                    // Accepted terms are cleared only when a previous in-memory choice existed:
                    // null to "fi" stores "fi" and keeps the key, while a later "fi" to "en"
                    // stores "en" and deletes it.
                    if (oldValue != null)
                    {
                        _applicationSettings.Delete("AcceptedTermsPrivacyVersionKey");
                    }
                    RaisePropertyChanged("SelectedLanguage");
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether [show mix language selection].
        /// </summary>
        public bool ShowMixLanguageSelection
        {
            get
            {
                // AnySafe is used so a null or empty territory list both hide the option; the list
                // is filled by _language.InitialiseAsync during resume.
                return _language.TerritoryLanguages.AnySafe();
            }
        }

        /// <summary>
        /// Gets a value indicating whether [show language selection].
        /// </summary>
        /// <value>
        /// <c>true</c> if [show language selection]; otherwise, <c>false</c>.
        /// </value>
        public bool ShowLanguageSelection
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Gets a value indicating whether [show enhanced logging button].
        /// </summary>
        public bool ShowEnhancedLoggingButton
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Gets the truncated analytics session id.
        /// </summary>
        public string TruncatedAnalyticsSessionId
        {
            get
            {
                // Substring(0, 6) needs a session id of at least six characters; a shorter id
                // throws ArgumentOutOfRangeException and a null one throws NullReferenceException.
                return _analyticsProperties.SessionId.Substring(0, 6);
            }
        }

        /// <summary>
        /// Gets a value indicating whether [show sign in button].
        /// </summary>
        public bool ShowSignInButton
        {
            // Any account state other than FullAccount shows sign-in, so exactly one of the two
            // buttons is visible at a time.
            get
            {
                return _account.AccountState != AccountState.FullAccount;
            }
        }

        /// <summary>
        /// Gets a value indicating whether [show sign out button].
        /// </summary>
        public bool ShowSignOutButton
        {
            get
            {
                return _account.AccountState == AccountState.FullAccount;
            }
        }

        /// <summary>
        /// Gets a value indicating whether [show user voice button].
        /// </summary>
        public bool ShowUserVoiceButton
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is signing in.
        /// </summary>
        public bool IsSigningIn
        {
            get
            {
                return _isSigningIn;
            }

            set
            {
                SetProperty(ref _isSigningIn, value, "IsSigningIn");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether enhanced logging is enabled
        /// </summary>
        public bool EnhancedLogging
        {
            get
            {
                return _enhancedLogging.IsEnhancedLoggingEnabled;
            }
            // true maps to LogLevel.Diagnostic and false to LogLevel.Info; the returned task is
            // not awaited, so the getter may read the old state right after the set.
            set
            {
                _enhancedLogging.SetConfiguredLogLevelAsync(
                    value ? LogLevel.Diagnostic : LogLevel.Info);
                // Raises every property because the getter reads from the logging service rather
                // than a local field.
                RaiseAllPropertiesChanged();
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Initialises the language model and refreshes the usage data setting on resume.
        /// </summary>
        /// <param name="suppressNavigation">if set to <c>true</c> [supress navigation].</param>
        public async override Task ResumeHookAsync(bool suppressNavigation = false)
        {
            // Language initialisation and the base resume run concurrently; both must finish
            // before the language visibility is re-evaluated.
            await Task.WhenAll(
                _language.InitialiseAsync(),
                base.ResumeHookAsync(suppressNavigation));

            // Raised after initialisation because ShowMixLanguageSelection depends on the
            // territory languages it loads.
            RaisePropertyChanged(() => ShowMixLanguageSelection);
            // Going through the property setter also writes the same value back to analytics and
            // notifies the view of the refreshed flag.
            AllowUsageData = _analyticsSettings.MusicAnalyticsEnabled;
        }

        /// <summary>
        /// Handles the start of authentication process
        /// </summary>
        public override void HandleAuthenticationContinuationStart()
        {
            base.HandleAuthenticationContinuationStart();

            // Shows progress when the flow resumes from an external continuation rather than from
            // SignInCommand.
            IsSigningIn = true;
        }

        /// <summary>
        /// Handles the success of authentication process
        /// </summary>
        public override void HandleAuthenticationSuccess()
        {
            base.HandleAuthenticationSuccess();

            // Favourites are cleared after a successful sign-in, along with the taste-profile and
            // signed-out markers.
            _favouritiZer.Clear();

            _applicationSettings.Delete("HasTasteProfile");
            _applicationSettings.Delete("HasSignedOut");

            // The button visibility is derived from AccountState, so both must be raised after the
            // state changes.
            RaisePropertyChanged("ShowSignInButton");
            RaisePropertyChanged("ShowSignOutButton");

            IsSigningIn = false;
            
        }

        public override void HandleAuthenticationFailure (AuthResult result)
        {
            // The flag is cleared before the base handler runs, so the view is no longer in a
            // signing-in state by the time the failure is handled.
            IsSigningIn = false;

            base.HandleAuthenticationFailure(result);
        }

        #endregion
    }
}
