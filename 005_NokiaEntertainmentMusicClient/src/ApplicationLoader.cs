/*
 * Runs the application's startup, launch routing, suspend and resume, and unhandled-exception
 * handling over a set of property-injected services. InitialiseAsync must run first. It
 * initialises the device identifier, then a concurrent batch that includes the account, then a
 * second batch that reads the account id, and finally hands three more initialisers to the
 * background. SetLaunchArguments stores the activation arguments that HandleLaunch later reads to
 * choose a page or a playback action, but only for users who have agreed to the first-time-use
 * terms. PullResourcesFromRootFrame may run only once; it wires the root frame's media element and
 * progress control into the player, play-to, play-position and progress models.
 */
using Nokia.Entertainment.Music.Client.DependencyInjection;
using Nokia.Entertainment.Music.Client.Logging;
using Nokia.Entertainment.Music.Client.Models.Account;
using Nokia.Entertainment.Music.Client.Models.Analytics;
using Nokia.Entertainment.Music.Client.Models.Application;
using Nokia.Entertainment.Music.Client.Models.Configuration;
using Nokia.Entertainment.Music.Client.Models.Download;
using Nokia.Entertainment.Music.Client.Models.Errors;
using Nokia.Entertainment.Music.Client.Models.Favourites;
using Nokia.Entertainment.Music.Client.Models.FTU;
using Nokia.Entertainment.Music.Client.Models.GeoLocation;
using Nokia.Entertainment.Music.Client.Models.Lyrics;
using Nokia.Entertainment.Music.Client.Models.MyMusic.Database;
using Nokia.Entertainment.Music.Client.Models.MyMusic.Library;
using Nokia.Entertainment.Music.Client.Models.MyMusic.Local;
using Nokia.Entertainment.Music.Client.Models.Networking;
using Nokia.Entertainment.Music.Client.Models.Notification;
using Nokia.Entertainment.Music.Client.Models.Player;
using Nokia.Entertainment.Music.Client.Models.Player.PlayTo;
using Nokia.Entertainment.Music.Client.Models.Radio.Data;
using Nokia.Entertainment.Music.Client.Models.Radio.History;
using Nokia.Entertainment.Music.Client.Models.Radio.Offline;
using Nokia.Entertainment.Music.Client.Models.Scrobbling;
using Nokia.Entertainment.Music.Client.Models.Settings;
using Nokia.Entertainment.Music.Client.Models.Tiles;
using Nokia.Entertainment.Music.Client.Proxy;
using Nokia.Entertainment.Music.Client.Strings;
using Nokia.Entertainment.Music.Client.ViewModels.Settings;
using Nokia.Entertainment.Music.Client.Views;
using Nokia.Entertainment.Music.Client.Views.Downloads;
using Nokia.Entertainment.Music.Client.Views.Favourites;
using Nokia.Entertainment.Music.Client.Views.MyMusic;
using Nokia.Entertainment.Music.Client.Views.Search;
using Nokia.Entertainment.Music.Client.Views.Startup;
using Nokia.Music.Features.Account;
using Nokia.Music.Features.Navigation;
using Nokia.Music.Features.Player;
using IPlayer = Nokia.Entertainment.Music.Client.Models.Player.IPlayer;
using Nokia.Music.Features.Platform;
using Nokia.Music.Features.Protocol;
using NavigationParameters = Nokia.Music.Features.Navigation.NavigationParameters;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Windows.ApplicationModel;
using Windows.ApplicationModel.Activation;
using Windows.ApplicationModel.Background;
using Windows.Storage;
using Windows.System.Threading;
using Windows.UI.Core;
using Windows.UI.Popups;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Media;
using Nokia.Entertainment.Music.Client.Models.Radio;

namespace Nokia.Entertainment.Music.Client
{
    /// <summary>
    /// Every dependency arrives through an [Inject] property with a private getter, so only this
    /// class reads them and each must be set before the method that uses it runs.
    /// </summary>
    internal sealed class ApplicationLoader : IApplicationLoader
    {
        /// <summary>
        /// Holds the value passed to SetLaunchArguments. While it is null, HandleLaunch matches
        /// none of its type checks and falls through to the default navigation.
        /// </summary>
        private IActivatedEventArgs _launchArgs;
        /// <summary>
        /// Set on the first HandleLaunch after terms are agreed, so repeated HandleLaunch calls on
        /// the same instance call SettingsViewModel.RegisterHandlers only once.
        /// </summary>
        private bool _handlersRegistered;

        [Inject]
        public IErrorLogProcessor ErrorLogProcessor { private get; set; }

        [Inject]
        public IMusicAnalytics MusicAnalytics { private get; set; }

        [Inject]
        public IStationTileProvider StationTileProvider { private get; set; }

        [Inject]
        public IApplicationConfiguration ApplicationConfiguration { private get; set; }

        [Inject]
        public IRadioDataContext RadioDataContext { private get; set; }

        [Inject]
        public ILocalMusicDataContext LocalMusicDataContext { private get; set; }

        [Inject]
        public IBackgroundTransferAgent BackgroundTransferAgent { private get; set; }

        [Inject]
        public INotificationManager NotificationManager { private get; set; }

        [Inject]
        public IDeviceIdentifier DeviceIdentifier { private get; set; }

        [Inject]
        public IPlayer Player { private get; set; }

        [Inject]
        public IAccount Account { private get; set; }

        [Inject]
        public ISubscription Subscription { private get; set; }

        [Inject]
        public Nokia.Music.Features.Navigation.INavigation Navigation { private get; set; }

        [Inject]
        public IExceptionLogger ExceptionLogger { private get; set; }

        [Inject]
        public IApplicationSettingsTablet ApplicationSettingsTablet { private get; set; }

        [Inject]
        public SettingsViewModel SettingsViewModel { private get; set; }

        [Inject]
        public IVisibilityModel VisibilityModel { private get; set; }

        [Inject]
        public Nokia.Music.Features.Lyrics.IPlayPosition PlayPosition { private get; set; }

        [Inject]
        public IPlayTo PlayTo { private get; set; }

        [Inject]
        public IApplicationProgress ApplicationProgress { private get; set; }

        [Inject]
        public IDispatcher Dispatch { private get; set; }

        [Inject]
        public IFileLaunchHandler FileLaunchHandler { private get; set; }

        [Inject]
        public IMyMusicLibraryPopulation MyMusicLibraryPopulation { private get; set; }

        [Inject]
        public IOfflineRadioStationProvider OfflineRadioStationProvider { private get; set; }

        [Inject]
        public IFirstTimeUse FirstTimeUse { private get; set; }

        [Inject]
        public IMessageDialog MessageDialog { private get; set; }

        [Inject]
        public IScrobbler Scrobbler { private get; set; }

        [Inject]
        public ILocationProvider LocationProvider { private get; set; }

        [Inject]
        public IProtocolRedirector ProtocolRedirector { private get; set; }

        [Inject]
        public IOfflineFileStore OfflineFileStore { private get; set; }

        [Inject]
        public IDeviceNetworkInformation DeviceNetworkInformation { private get; set; }

        [Inject]
        public Nokia.Music.Features.Player.IPlaybackResume PlaybackResume { private get; set; }

        [Inject]
        public IFavouriteChecker FavouriteChecker { private get; set; }

        [Inject]
        public IRadioHistory RadioHistory { private get; set; }

        public async Task InitialiseAsync()
        {
            // Pre-init
            await DeviceIdentifier.InitialiseAsync();

            // Initialisation
            await InitialisationRoundOne();
            // Round two runs strictly after round one because it reads Account.Id, which is only
            // ready once Account.InitialiseAsync has completed.
            await InitialisationRoundTwo();
            // The background operations are started but not awaited, so InitialiseAsync can return
            // before they finish.
            LaunchBackgroundOperations();
        }

        private async Task InitialisationRoundTwo()
        {
            // Both tasks start while the list is built and run concurrently; Account.Id is read at
            // this point.
            var tasks = new List<Task>
            {
                Subscription.InitializeSubscriptionAsync(Account.Id),
                RadioHistory.InitialiseAsync()
            };

            // If either task faults, WhenAll faults and the exception propagates out of
            // InitialiseAsync.
            await Task.WhenAll(tasks);
        }

        private async Task<bool> EvaluateShowFavouriteAddScreen()
        {
            // The screen is a candidate only with a network and if the user has never skipped it;
            // otherwise the favourites lookup is not made at all.
            var showScreen = DeviceNetworkInformation.IsNetworkAvailable && !ApplicationSettingsTablet.HasClosedAddFavouritesScreenWithSkip;
            if (showScreen)
            {
                var userHasAtLeastOneFavourite = await FavouriteChecker.UserHasAtLeastOneFavouriteAsync();
                // The checker yields a nullable bool, and only a confirmed true hides the screen.
                // For example, with a network available, no earlier skip and a null result,
                // showScreen stays true and the screen is offered.
                if (userHasAtLeastOneFavourite != null && userHasAtLeastOneFavourite.Value)
                {
                    showScreen = false;
                }
            }

            return showScreen;
        }

        /// <summary>
        /// All seven initialisers start at once and run concurrently, so none may rely on another
        /// having finished, and a single failure faults the whole round.
        /// </summary>
        private async Task InitialisationRoundOne()
        {
            // NOTE: You can add your startup tasks here!
            await Task.WhenAll(
                StationTileProvider.InitialiseAsync(),
                ApplicationConfiguration.InitialiseAsync(),
                RadioDataContext.InitialiseAsync(),
                LocalMusicDataContext.InitialiseAsync(),
                OfflineFileStore.InitialiseAsync(),
                MusicAnalytics.InitialiseAsync(),
                Account.InitialiseAsync());
        }

        private void LaunchBackgroundOperations()
        {
            // Each call is handed to the dispatcher without being awaited, so this method returns
            // as soon as the three operations are queued.
            Dispatch.ToBackground(MyMusicLibraryPopulation.InitialiseAsync);
            Dispatch.ToBackground(OfflineRadioStationProvider.InitialiseAsync);
            Dispatch.ToBackground(ErrorLogProcessor.InitialiseAsync);
        }

        public async Task SuspendAsync(SuspendingEventArgs args)
        {
            // The shared SQLite pool is told about suspension first. The synchronous suspends
            // follow, and the awaited store of playback state comes last.
            SQLite.SQLiteConnectionPool.Shared.ApplicationSuspended();
            MusicAnalytics.Suspend();
            BackgroundTransferAgent.Suspend();
            NotificationManager.Suspend();
            await PlaybackResume.StoreAsync();
        }

        public async Task UnhandledExceptionAsync(Windows.UI.Xaml.UnhandledExceptionEventArgs e)
        {
            if (e.Exception != null)
            {
                // Marking the exception handled stops the XAML runtime from terminating the app
                // for it; when Exception is null, the arguments are left untouched.
                e.Handled = true;
                Logger.Error(this, e.Exception.ToString());

                await ExceptionLogger.LogException(e.Exception);
            }
        }

        public async Task Resume()
        {
            _ = Account;
            // Resumes analytics and transfers, which SuspendAsync paused, then restores playback
            // through ResumeMedia.
            MusicAnalytics.Resume();
            BackgroundTransferAgent.Resume();
            await ResumeMedia();
        }

        public void SetLaunchArguments(IActivatedEventArgs args)
        {
            _launchArgs = args;
        }

        public async Task HandleLaunch()
        {
            // An empty string means a plain home navigation. The branches below may replace it
            // with a scroll-to-player or scroll-to-offline constant that shapes the final
            // navigation.
            string launchArgs = string.Empty;
            // Becomes true when a branch has already navigated, which skips the default navigation
            // further down.
            bool handled = false;
            bool hasAgreedToFtu = ApplicationSettingsTablet.HasAgreedToFtu;

            // Computed before any branching, so the rebrand dialog is offered only to users who
            // had already agreed to the terms. Users who have not agreed get the flag set in the
            // else branch instead.
            var showRebrandMessage = hasAgreedToFtu && !ApplicationSettingsTablet.HasSeenRebrandNotification;

            // Stays true until ResumeMedia clears it at the end of the deferred UI work.
            Player.LoadingPlayer = true;

            if (hasAgreedToFtu)
            {
                if (!_handlersRegistered)
                {
                    _handlersRegistered = true;
                    SettingsViewModel.RegisterHandlers();
                }

                if (_launchArgs is LaunchActivatedEventArgs)
                {
                    // The account is brought to the state with no requirement before any tile or
                    // toast argument is acted on.
                    await Account.ToStateAsync(AccountStateRequirement.None);

                    LaunchActivatedEventArgs launchActivatedEventArgs = (LaunchActivatedEventArgs)_launchArgs;

                    string tileArguments = launchActivatedEventArgs.Arguments;

                    // Station tile parameters are checked before the toast constants. If the
                    // station fails to start, launchArgs stays empty and the home page is shown.
                    if (StationTileProvider.IsStationTileParameter(tileArguments))
                    {
                        bool started = await StationTileProvider.PlayStationFromTileParameter(tileArguments);
                        if (started)
                        {
                            launchArgs = TransitionConstants.ScrollToPlayer;
                            // Launching straight into playback from a tile also turns off the
                            // first-time-use flow.
                            FirstTimeUse.DisableIsFirstTimeUse();
                        }
                    }
                    else if (tileArguments == ToastNotificationConstants.MyMusicToastParameter)
                    {
                        Navigation.NavigateTo<Download>();
                        handled = true;
                    }
                    else if (tileArguments == ToastNotificationConstants.PlayerToastParameter)
                    {
                        launchArgs = TransitionConstants.ScrollToPlayer;
                    }
                    else if (tileArguments == ToastNotificationConstants.DownloadToastParameter)
                    {
                        launchArgs = TransitionConstants.ScrollToOffline;
                    }
                }
                else if (_launchArgs is FileActivatedEventArgs)
                {
                    var fileActivatedEventArgs = (FileActivatedEventArgs)_launchArgs;

                    // The activated files are queued for playback, and the later home navigation
                    // scrolls to the player.
                    await FileLaunchHandler.QueueFilesAsync(fileActivatedEventArgs.Files);

                    launchArgs = TransitionConstants.ScrollToPlayer;
                }
                else if (_launchArgs is SearchActivatedEventArgs)
                {
                    // Arguments typed as search but carrying another activation kind raise an
                    // InvalidOperationException out of HandleLaunch.
                    if (_launchArgs.Kind != ActivationKind.Search)
                    {
                        throw new InvalidOperationException("SearchActivatedAsync");
                    }

                    SearchActivatedEventArgs searchActivatedEventArgs = (SearchActivatedEventArgs)_launchArgs;

                    string searchText = searchActivatedEventArgs.QueryText;

                    // An empty or whitespace query leaves handled false, so the default navigation
                    // runs instead.
                    if (!string.IsNullOrWhiteSpace(searchText))
                    {
                        Navigation.NavigateTo<SearchResultsView>(NavigationParameters.ForId(searchText));
                        handled = true;
                    }
                }
                else if (_launchArgs is ProtocolActivatedEventArgs)
                {
                    var activationEvent = (ProtocolActivatedEventArgs)_launchArgs;
                    // The redirector's result decides; when it returns false, the default
                    // navigation runs.
                    handled = ProtocolRedirector.Redirect(activationEvent.Uri);
                }

                if (!handled)
                {
                    // The add-favourites screen takes precedence over any scroll target chosen
                    // above.
                    var showFavouriteAddScreen = await EvaluateShowFavouriteAddScreen();
                    if (showFavouriteAddScreen)
                    {
                        Navigation.NavigateTo<AddFavouritesForPlayMeForPlayMeView>();
                    }
                    else
                    {
                        // Only the offline target navigates to MainPage with a mode parameter.
                        // Every other value, including the empty string, goes through
                        // NavigateHome.
                        if (launchArgs == TransitionConstants.ScrollToOffline)
                        {
                            var parameter = NavigationParameters.ForMode(TransitionConstants.ScrollToOffline);
                            Navigation.NavigateTo(typeof(MainPage), parameter);
                        }
                        else
                        {
                            Navigation.NavigateHome(launchArgs);
                        }
                    }
                }

                // The remaining steps are queued to the UI thread and not awaited, so HandleLaunch
                // returns once navigation is chosen.
                Dispatch.ToUi(DevelopmentFixedAsync);

                // A local async void method, so exceptions it throws are not returned to
                // HandleLaunch. Its steps run in order: background access, location lookup,
                // scrobbler initialisation, rebrand dialog and then media resume.
                async void DevelopmentFixedAsync()
                {
                    await AskForBackgroundExecutionAsync();

                    // This task is not awaited because there are not necessary to complete the navigation HandleLaunch process
                    if (DeviceNetworkInformation.IsNetworkAvailable)
                    {
                        // The location lookup is started on a background thread and not awaited,
                        // and it is only attempted while a network is available.
                        Dispatch.ToBackground(LocationProvider.GetGeopositionAsync);
                    }

                    await PermissionsConfirmed();

                    if (showRebrandMessage)
                    {
                        // Only the Close command's callback records the rebrand notification as
                        // seen.
                        await MessageDialog.ShowAsync(Translation.FTUWhatsThisPageBody, Translation.FTUWhatsThisPageHeading, new MessageDialogCommand[]
                        {
                            new MessageDialogCommand(MessageDialogCommandType.Close, WhenRebrandAcknowledged)
                        });
                    }

                    // Runs after the dialog has been awaited, and ResumeMedia is what clears
                    // Player.LoadingPlayer.
                    await ResumeMedia();
                }
            }
            else
            {
                // Make sure this is set to true for users who do not agree to the terms
                ApplicationSettingsTablet.HasSeenRebrandNotification = true;
                // Users who have not agreed go to the first-time-use view, and the stored
                // activation arguments are not examined.
                Navigation.NavigateTo<FtuView>();
            }
        }

        private void WhenRebrandAcknowledged()
        {
            ApplicationSettingsTablet.HasSeenRebrandNotification = true;
        }

        private async Task PermissionsConfirmed()
        {
            await Scrobbler.InitialiseAsync();
        }

        private async Task ResumeMedia()
        {
            // Stored playback is restored only when nothing is loaded, so an item queued earlier,
            // for example from a file launch, is kept.
            if (Player.CurrentPlaylistItem == null)
            {
                Player.LoadingPlayer = true;
                await PlaybackResume.ResumeAsync();
            }

            // Cleared whether or not a resume happened.
            Player.LoadingPlayer = false;
        }

        /// <summary>
        /// Set by PullResourcesFromRootFrame and used to reject a second call.
        /// </summary>
        public bool PullResourcesFromRootFrameCalled { get; private set; }

        public void PullResourcesFromRootFrame()
        {
            if (PullResourcesFromRootFrameCalled)
            {
                // The wiring assumes a single set of root elements, so a second call throws
                // instead of rebinding the models.
                throw new InvalidOperationException("PullResourcesFromRootFrame already called. Have we built two ExtendedSplashScreens?");
            }

            PullResourcesFromRootFrameCalled = true;

            // Assumes the window content's first child is a Grid whose first child is the
            // MediaElement. A different layout makes these casts throw InvalidCastException.
            Grid rootGrid = (Grid)VisualTreeHelper.GetChild(Windows.UI.Xaml.Window.Current.Content, 0);
            Proxy.IMediaElementProxy rootMediaElement = GetRootMediaElement(rootGrid);

            IApplicationProgressControl rootProgressElement = GetRootProgressElement();
            // The injected interfaces are cast to concrete types so their element properties can
            // be set. Each binding must be exactly that class, or the cast throws.
            Music.Client.Models.Player.PlayerModel player = (Music.Client.Models.Player.PlayerModel)Player;
            player.MediaElement = rootMediaElement;

            var playToModel = (PlayTo)PlayTo;
            playToModel.MediaElement = rootMediaElement;
            // Initialise is called only after the media element is assigned.
            playToModel.Initialise();

            var playPosition = (Music.Client.Models.Lyrics.PlayPositionProvider)PlayPosition;
            playPosition.MediaElement = rootMediaElement;

            var appProgress = (Models.Application.ApplicationProgress)ApplicationProgress;
            appProgress.ApplicationProgressControl = rootProgressElement;
            // The account proxy from Kernel_ClientAccountProxy.Get is given the root grid as its
            // host frame.
            var accountProxy = (ClientAccountProxy)Kernel_ClientAccountProxy.Get();
            accountProxy.AssignHostFrame(rootGrid);
            // Runs last, once every model holds its root element.
            VisibilityModel.Initialise();
        }

        private static IApplicationProgressControl GetRootProgressElement()
        {
            // Walks window content, then child 0 (the root grid), then its child 2, then that
            // element's child 1, which must implement IApplicationProgressControl.
            var rootGridChild = VisualTreeHelper.GetChild(Windows.UI.Xaml.Window.Current.Content, 0);
            var mediaPlayerErrorProgressPresenter = VisualTreeHelper.GetChild(rootGridChild, 2);
            return (IApplicationProgressControl)VisualTreeHelper.GetChild(mediaPlayerErrorProgressPresenter, 1);
        }

        private static IMediaElementProxy GetRootMediaElement(Windows.UI.Xaml.DependencyObject rootGrid)
        {
            MediaElement mediaElement = (MediaElement)VisualTreeHelper.GetChild(rootGrid, 0);

            // The media element is wrapped in a proxy, and all three media models share this one
            // proxy instance.
            return new MediaElementProxy(mediaElement);
        }

        private static async Task AskForBackgroundExecutionAsync()
        {
            BackgroundAccessStatus backgroundAccessStatus = BackgroundAccessStatus.Unspecified;

            // Synchronous since BackgroundExecutionManager.GetAccessStatus is a sync method
            try
            {
                // Any exception from GetAccessStatus is swallowed and leaves the status as
                // Unspecified, which then triggers an access request.
                backgroundAccessStatus = BackgroundExecutionManager.GetAccessStatus();
            }
            catch { }

            // Access is requested only while the status is Unspecified, and the request's result
            // is not used.
            if (backgroundAccessStatus == BackgroundAccessStatus.Unspecified)
            {
                try
                {
                    await BackgroundExecutionManager.RequestAccessAsync();
                }
                catch (UnauthorizedAccessException unauthorized)
                {
                    // An UnauthorizedAccessException with this HResult is tolerated, and any other
                    // HResult is rethrown.
                    const uint unspecifiedCapabilityErrorHResult = 0x80070005;
                    if ((uint)unauthorized.HResult != unspecifiedCapabilityErrorHResult)
                    {
                        throw;
                    }
                }
                catch (Exception exception)
                {
                    uint hResult = (uint)exception.HResult;

                    const uint elementNotFoundHResult = 0x80070490;
                    const uint typeElementNotFoundHResult = 0x8002802B;
                    const uint notSupportedExpectedBabHResult = 0x80070032;

                    // Other exceptions are tolerated only for these three named HResult values;
                    // anything else is rethrown to DevelopmentFixedAsync.
                    if (hResult != elementNotFoundHResult &&
                        hResult != typeElementNotFoundHResult &&
                        hResult != notSupportedExpectedBabHResult)
                    {
                        throw;
                    }
                }
            }
        }
    }
}
