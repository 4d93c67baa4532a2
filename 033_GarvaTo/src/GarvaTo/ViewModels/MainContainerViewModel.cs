/*
 * Backs the app's main container screen: it holds the navigation drawer items, the commands that
 * open other view models or web pages, and the signed-in user's details for binding. The
 * constructor builds the drawer once. ResumeHookAsync then refreshes the user fields, fires the
 * session event trigger, hooks the offline delete/refresh event, rebuilds the drawer and
 * subscribes to account updates; PauseHook removes only the account subscription. Each rebuild of
 * the drawer keeps the previously selected item by matching its view model type. Sign-in and
 * sign-out move the account to the requested state and refresh the user fields only when that
 * succeeds.
 */
using GarvaTo.Commands;
using GarvaTo.Features.Errors;
using GarvaTo.Features.Offline;
using GarvaTo.Strings;
using System;
using System.Threading.Tasks;
using System.Linq;
using GarvaTo.Features.Analytics;
using GarvaTo.Features.ClientSpecific;
using GarvaTo.Features.Diagnostics;
using GarvaTo.Features.Environment;
using GarvaTo.Features.UserHistory.Schema;
using GarvaTo.Features;
using Cirrious.MvvmCross.Plugins.WebBrowser;
using GarvaTo.Features.Account;
using GarvaTo.Features.Utilities.Collections;
using GarvaTo.ViewModels.Radio;
using GarvaTo.ViewModels.Playlists;

namespace GarvaTo.ViewModels
{
    public class MainContainerViewModel : BaseViewModel
    {
        private readonly IOfflineMixesModel _offlineMixesModel;
        private readonly IAccount _account;
        private readonly IMvxWebBrowserTask _webBrowserTask;
        private readonly IAnalyticsProperties _analyticsProperties;
        private readonly IClientDetails _clientDetails;
        private readonly IClientSettings _clientSettings;
        private readonly IEnhancedLogging _enhancedLogging;
        private readonly IUserConfig _userConfig;
        private readonly Cirrious.MvvmCross.Plugins.Messenger.IMvxMessenger _messenger;
        private readonly IAppSessionEventTrigger _appSessionEventTrigger;
        private string _userEmail;
        private bool _isSignedIn;
        private string _loginProvider;
        private Uri _profileImage;

        public OptimisedObservableCollection<NavigationDrawerItem> NavigationItems { get; private set; }

        public IEnhancedLogging EnhancedLogging
        {
            get { return _enhancedLogging; }
        }

        /// <summary>
        /// Static, so the value is shared by every instance of this view model rather than held per
        /// screen.
        /// </summary>
        public static bool IsLoaded { get; set; }

        public MainContainerViewModel(
            IOfflineMixesModel offlineMixesModel,
            IAccount account,
            IMvxWebBrowserTask webBrowserTask,
            IAnalyticsProperties analyticsProperties,
            IClientDetails clientDetails,
            IClientSettings clientSettings,
            IEnhancedLogging enhancedLogging,
            IUserConfig userConfig,
            Cirrious.MvvmCross.Plugins.Messenger.IMvxMessenger messenger,
            IAppSessionEventTrigger appSessionEventTrigger)
            : base()
        {
            _offlineMixesModel = offlineMixesModel;
            _account = account;
            _webBrowserTask = webBrowserTask;
            _analyticsProperties = analyticsProperties;
            _clientDetails = clientDetails;
            _clientSettings = clientSettings;
            _enhancedLogging = enhancedLogging;
            _userConfig = userConfig;
            _messenger = messenger;
            _appSessionEventTrigger = appSessionEventTrigger;

            NavigationItems = new OptimisedObservableCollection<NavigationDrawerItem>();
            // The collection is given this view model's dispatcher before the first fill on the
            // next line.
            NavigationItems.SetDispatcher(Dispatcher);

            // No item is selected yet at this point, so the rebuild falls back to the Home type,
            // finds the Home item and marks it selected without running any command.
            UpdateNavigationItems();
        }

        /// <summary>
        /// Each navigation command getter builds a new Command on every read, so every binding or
        /// caller gets its own instance.
        /// </summary>
        public IMusicCommand CloseAppCommand
        {
            get { return new Command(() => Close(this)); }
        }

        public IMusicCommand MixesNavigateCommand
        {
            get { return new Command(() => ShowViewModel<MixesContainerViewModel>()); }
        }

        public IMusicCommand GenresNavigateCommand
        {
            get { return new Command(() => ShowViewModel<GenresViewModel>()); }
        }

        public IMusicCommand ThemesNavigateCommand
        {
            get { return new Command(() => ShowViewModel<ThemesViewModel>()); }
        }

        public IMusicCommand OfflineRadioNavigateCommand
        {
            get { return new Command(() => ShowViewModel<Library.LibraryContainerViewModel>()); }
        }

        public IMusicCommand CreateAMixNavigateCommand
        {
            get { return new Command(() => ShowViewModel<CreateAMixHomeViewModel>()); }
        }

        public IMusicCommand PlaylistsNavigateCommand
        {
            get { return new Command(() => ShowViewModel<PlaylistsHomeViewModel>()); }
        }

        public IMusicCommand PlayMeNavigateCommand
        {
            get { return new Command(() => ShowViewModel<PlayMeViewModel>()); }
        }

        public IMusicCommand WhatsHotNavigateCommand
        {
            get { return new Command(() => ShowViewModel<GarvaTo.ViewModels.Home.HomescreenViewModel>()); }
        }

        public IAsyncMusicCommand SignInCommand
        {
            get { return new AsyncCommand(OnSignInCommand); }
        }

        public IAsyncMusicCommand SignOutCommand
        {
            get { return new AsyncCommand(OnSignOutCommand); }
        }

        public IMusicCommand NpsNavigateCommand
        {
            // The analytics control is registered before navigating, so the tap is recorded even
            // if navigation does not complete.
            get { return new Command(() => { NavigationAnalyticsCollector.RegisterControl(NavigationControl.NpsProfile); ShowViewModel<GarvaTo.ViewModels.Settings.NpsViewModel>(); }); }
        }

        public IMusicCommand MyAccountNavigateCommand
        {
            get
            {
                return new Command(() =>
                {
                    NavigationAnalyticsCollector.RegisterControl(NavigationControl.MyAccount);
                    // The five values fill the query placeholders in order: consumer key, session
                    // id, country code, device identifier, platform.
                    _webBrowserTask.ShowWebPage(string.Format("https://api.example/1.x/redirects/profilemanager?client_id={0}&sessionid={1}&territory={2}&deviceid={3}&platform={4}",
                        _clientSettings.ConsumerKey,
                        _analyticsProperties.SessionId,
                        _clientSettings.CountryCode,
                        DeviceDetails.DeviceIdentifier,
                        _clientDetails.Platform));
                });
            }
        }

        public IMusicCommand HelpNavigateCommand
        {
            get
            {
                return new Command(() =>
                {
                    NavigationAnalyticsCollector.RegisterControl(NavigationControl.Help);
                    // The template and platform go to LinksHelper, which produces the final help
                    // address that is then opened in the browser.
                    _webBrowserTask.ShowWebPage(LinksHelper.FormatSettingsLink("http://support.example/help?language={0}&country={1}&device={2}", _clientDetails.Platform));
                });
            }
        }

        /// <summary>
        /// Backed by _userEmail, but UpdateUserInfo may store the profile name here when the
        /// profile has no email address.
        /// </summary>
        public string UserName
        {
            get { return _userEmail; }
            set { SetProperty(ref _userEmail, value, "UserName"); }
        }

        public string LoginProvider
        {
            get { return _loginProvider; }
            set { SetProperty(ref _loginProvider, value, "LoginProvider"); }
        }

        public bool IsSignedIn
        {
            get { return _isSignedIn; }
            set { SetProperty(ref _isSignedIn, value, "IsSignedIn"); }
        }

        public Uri ProfileImage
        {
            get { return _profileImage; }
            set { SetProperty(ref _profileImage, value, "ProfileImage"); }
        }

        /// <summary>
        /// Genre selection is shown only when a non-empty redirect value is passed and the
        /// first-time flow flag is unset or false; the flag is then set true on every call, so the
        /// screen appears at most once. The popup dictionary passes "ShowSkipButton" as a
        /// navigation parameter.
        /// </summary>
        public void Init(string redirectToGenres)
        {
            if (!string.IsNullOrEmpty(redirectToGenres))
            {
                if (!ApplicationSettings.BeenThroughFTU.GetValueOrDefault())
                {
                    var popup = new System.Collections.Generic.Dictionary<string, string>();
                    popup.Add("ShowSkipButton", "true");

                    this.ShowViewModel<GarvaTo.ViewModels.FTU.GenreSelectionViewModel>(popup, true);
                }
            }
            ApplicationSettings.BeenThroughFTU = true;
        }

        public async override System.Threading.Tasks.Task ResumeHookAsync(bool suppressNavigation = false)
        {
            await base.ResumeHookAsync(suppressNavigation);

            // User fields are refreshed before the awaited session trigger, so bindings show
            // current account state even while the trigger runs.
            UpdateUserInfo();

            await _appSessionEventTrigger.TryFireAsync();

            // Subscribes RaiseOfflineDeleteOrRefresh to the offline model's delete/refresh event
            // on each resume; PauseHook does not remove it.
            OnOfflineDeleteOrRefresh();

            UpdateNavigationItems();

            // Subscribed after the rebuild so an account update cannot interleave with it;
            // PauseHook removes this handler, keeping subscribe and unsubscribe paired per
            // resume/pause cycle.
            _account.UserAccountUpdated += OnUserAccountUpdated;
        }

        public override void PauseHook()
        {
            base.PauseHook();
            _account.UserAccountUpdated -= OnUserAccountUpdated;
        }

        /// <summary>
        /// Any account change rebuilds the drawer; the account info argument is not used.
        /// </summary>
        private void OnUserAccountUpdated(IAccountInfo accountInfo)
        {
            UpdateNavigationItems();
        }

        /// <summary>
        /// Rebuilds the drawer with a fixed set of five items and restores the selection by view
        /// model type. Example: if Genres was selected, the new Genres item is marked selected and
        /// nothing navigates.
        /// </summary>
        private void UpdateNavigationItems()
        {
            // Default used when nothing is selected, as on the first call from the constructor.
            var selectedItemType = typeof(GarvaTo.ViewModels.Home.HomescreenViewModel);
            var selected = NavigationItems.FirstOrDefault(x => x.IsSelected);
            if (selected != null)
            {
                selectedItemType = selected.ViewModelType;
            }


            // ReplaceWith swaps in freshly constructed items, so selection state from the old
            // items is not carried over except through selectedItemType.
            NavigationItems.ReplaceWith(new[]
            {
               new NavigationDrawerItem(NavigationDrawerIcon.Home,        Translation.C_NavigationMenuItemHome,         null,                            typeof(GarvaTo.ViewModels.Home.HomescreenViewModel),      WhatsHotNavigateCommand,        NavigationSubPage.MainMenu, NavigationControl.SpotlightHome), 
               new NavigationDrawerItem(NavigationDrawerIcon.Genres,      Translation.C_MixGenresView,                  Translation.C_MixGenresView,     typeof(GenresViewModel),         GenresNavigateCommand,          NavigationSubPage.MainMenu, NavigationControl.Genres), 
               new NavigationDrawerItem(NavigationDrawerIcon.Themes,      Translation.C_MixesCategoriesView,            Translation.C_MixesCategoriesView, typeof(ThemesViewModel),         ThemesNavigateCommand,          NavigationSubPage.MainMenu, NavigationControl.MixesThemes),                                             
               new NavigationDrawerItem(NavigationDrawerIcon.Create,      Translation.C_HomeViewArtistMix,              Translation.C_HomeViewArtistMix,   typeof(CreateAMixHomeViewModel), CreateAMixNavigateCommand,      NavigationSubPage.MainMenu, NavigationControl.ArtistMix), 
               new NavigationDrawerItem(NavigationDrawerIcon.Offline,     Translation.C_HomeViewOfflineMixes,           Translation.C_HomeViewOfflineMixes, typeof(GarvaTo.ViewModels.Library.LibraryContainerViewModel), OfflineRadioNavigateCommand,     NavigationSubPage.MainMenu, NavigationControl.OfflineMix)                               
            });

            NavigationDrawerItem selectedItem = null;
            selectedItem = NavigationItems.FirstOrDefault(x => x.ViewModelType == selectedItemType);
            // If no new item matches the remembered type, the Create a mix item is selected and
            // its command is executed, which actually navigates to that screen rather than only
            // highlighting it.
            if (selectedItem == null)
            {
                selectedItem = NavigationItems.FirstOrDefault(x => x.ViewModelType == typeof(CreateAMixHomeViewModel));
                selectedItem.IsSelected = true;
                selectedItem.Command.Execute();
            }
            else
            {
                selectedItem.IsSelected = true;
            }
        }

        /// <summary>
        /// The flag is stored before the prompt is shown, so the location prompt appears once even
        /// if it is dismissed.
        /// </summary>
        public void DisplayLocationAuthorisation()
        {
            if (!ApplicationSettings.AskedUseMyLocation.GetValueOrDefault())
            {
                ApplicationSettings.AskedUseMyLocation = true;
                ShowViewModel<LocationAuthorisationViewModel>();
            }
        }


        /// <summary>
        /// Despite its name this only attaches the handler; the message is sent later when the
        /// offline model raises the event.
        /// </summary>
        public void OnOfflineDeleteOrRefresh()
        {
            _offlineMixesModel.OnMixDeleteRefresh += RaiseOfflineDeleteOrRefresh;
        }

        private void RaiseOfflineDeleteOrRefresh()
        {
            // Publishes a close-mini-player message with this view model as sender for any
            // messenger subscribers.
            _messenger.Publish(new GarvaTo.ViewModels.Player.CloseMiniPlayerMessage(this));
        }

        private async Task OnSignInCommand()
        {
            NavigationAnalyticsCollector.RegisterControl(NavigationControl.SignInButton);
            // The account is asked to reach the logged-in state; user fields refresh only on
            // Success, so a cancelled or failed sign-in leaves the current bindings unchanged.
            var result = await _account.ToStateAsync(AccountStateRequirement.LoggedIn);
            if (result.Status == AuthStatus.Success)
            {
                UpdateUserInfo();
            }
        }

        private async Task OnSignOutCommand()
        {
            NavigationAnalyticsCollector.RegisterControl(NavigationControl.SignOutButton);
            // Mirrors sign-in with the logged-out state; on any non-Success status the displayed
            // user details stay as they were.
            var result = await _account.ToStateAsync(AccountStateRequirement.LoggedOut);
            if (result.Status == AuthStatus.Success)
            {
                UpdateUserInfo();
            }
        }

        private void UpdateUserInfo()
        {
            // Signed-in state comes from the account, independently of whether a profile is
            // loaded, so IsSignedIn can be true while the profile fields are null.
            IsSignedIn = _account.AccountState == AccountState.LoggedIn;
            // With no profile the name is null; otherwise the email address is used, falling back
            // to the profile name when the email is null. Example: email null and Name "Sam" gives
            // "Sam".
            UserName = _userConfig.Profile == null ? null : _userConfig.Profile.EmailAddress ?? _userConfig.Profile.Name;
            LoginProvider = _userConfig.Profile != null ? _userConfig.Profile.Provider : null;
            ProfileImage = _userConfig.Profile != null ? _userConfig.Profile.Image : null;
        }

        /// <summary>
        /// Marks exactly one item selected when the index is in range and clears the rest. Example:
        /// index 2 selects Themes; an out-of-range index such as -1 leaves every item unselected.
        /// </summary>
        public void SetItemSelected(int selectedItemIndex)
        {
            for (var i = 0; i < NavigationItems.Count; i++)
            {
                var isSelected = (i == selectedItemIndex);
                this.NavigationItems[i].IsSelected = isSelected;
            }
        }
    }
}
