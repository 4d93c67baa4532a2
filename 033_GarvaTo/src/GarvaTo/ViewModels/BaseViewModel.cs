/*
 * Base class for the app's MvvmCross view models. It exposes shared services by resolving them
 * from the Mvx container, offers navigation and analytics commands, and manages a per-screen
 * lifecycle. ResumeHookAsync and PauseHook are meant to be called in pairs. Resume subscribes to
 * player changes, may show the mini player, creates the cancellation source behind
 * GlobalCancellationToken and registers the page for analytics. Pause unsubscribes, then cancels
 * and disposes that source. Player state changes reach the mini player check through
 * PlayerDetails_Changed.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using Cirrious.CrossCore;
using Cirrious.MvvmCross.ViewModels;
using GarvaTo.Commands;
using GarvaTo.Features;
using GarvaTo.Features.Account;
using GarvaTo.Features.Analytics.Collectors;
using GarvaTo.Features.ClientSpecific;
using GarvaTo.Features.Cloud;
using GarvaTo.Features.Errors;
using GarvaTo.Features.Player;
using GarvaTo.Features.Startup;
using GarvaTo.Features.Types.Dialog;
using GarvaTo.Features.Upsell;
using GarvaTo.Features.UserHistory.Schema;
using GarvaTo.Features.Utilities.Logging;
using GarvaTo.Navigation;
using Nokia.Music.Types;
using GarvaTo.ViewModels.Player;
using GarvaTo.ViewModels.Search;
using GarvaTo.ViewModels.Settings;
using Nokia.Music;

namespace GarvaTo.ViewModels
{
    /// <summary>
    /// Derived screens override NavigationPageName to have their page registered on resume, and
    /// SupportsMiniPlayer to opt into the mini player.
    /// </summary>
    public abstract class BaseViewModel : MvxViewModel
    {
        private bool _shownMiniPlayer;
        /// <summary>
        /// One-slot semaphore that guards the cancellation, disposal and clearing of _cancelRequest
        /// in PauseHook.
        /// </summary>
        private readonly SemaphoreSlim _cancelRequestSemaphore = new SemaphoreSlim(1);
        /// <summary>
        /// Created on each resume and cancelled, disposed and set to null on pause, so it is null
        /// before the first resume and after each pause.
        /// </summary>
        private CancellationTokenSource _cancelRequest;
        private bool _isLoading;
        /// <summary>
        /// Cached after the first resolve by the Dispatcher property.
        /// </summary>
        private IDispatcher _dispatcher;
        private string _viewTitle;

        /// <summary>
        /// Resolved from the container on every access, like the other service properties here
        /// except Dispatcher; the view model stores nothing.
        /// </summary>
        public INavigationAnalyticsCollector NavigationAnalyticsCollector
        {
            get
            {
                return Mvx.Resolve<INavigationAnalyticsCollector>();
            }
        }

        public IDownloadAnalyticsCollector DownloadAnalyticsCollector
        {
            get
            {
                return Mvx.Resolve<IDownloadAnalyticsCollector>();
            }
        }

        public IPlayerHintBubble PlayerHintBubble
        {
            get
            {
                return Mvx.Resolve<IPlayerHintBubble>();
            }
        }

        public IOnDemandConfiguration OnDemandLimit
        {
            get
            {
                return Mvx.Resolve<IOnDemandConfiguration>();
            }
        }

        /// <summary>
        /// With this default value, ResumeHookAsync skips the analytics page registration.
        /// </summary>
        public virtual NavigationPage NavigationPageName
        {
            get
            {
                return NavigationPage.UnknownOrMissingPage;
            }
        }

        public bool ShownMiniPlayer
        {
            get { return this._shownMiniPlayer; }
            set { this.SetProperty(ref this._shownMiniPlayer, value); }
        }

        protected IUpsellService UpsellService
        {
            get
            {
                return Mvx.Resolve<IUpsellService>();
            }
        }

        protected IAppInitialisation AppInitialisation
        {
            get
            {
                return Mvx.Resolve<IAppInitialisation>();
            }
        }

        /// <summary>
        /// Page and subpage changes are forwarded straight to the navigation analytics collector.
        /// </summary>
        public void OnNavigationPageChanged(NavigationPage navigationPageName)
        {
            this.NavigationAnalyticsCollector.RegisterPage(navigationPageName);
        }

        public void OnNavigationSubPageChanged(NavigationPage navigationPageName, NavigationSubPage navigationSubPage)
        {
            this.NavigationAnalyticsCollector.RegisterSubpageNavigation(navigationPageName, navigationSubPage);
        }

        public string ViewTitle
        {
            get
            {
                return this._viewTitle;
            }
            set
            {
                this.SetProperty(ref this._viewTitle, value);
            }
        }

        public bool IsLoading
        {
            get { return this._isLoading; }
            // Only derived classes can change the loading state, and a change event is raised only
            // when the value actually differs.
            protected set
            {
                if (this._isLoading != value)
                {
                    this._isLoading = value;
                    this.RaisePropertyChanged(() => this.IsLoading);
                }
            }
        }

        protected CancellationToken? GlobalCancellationToken
        {
            get
            {
                // Copied to a local so the null check and the Token read use the same instance,
                // even if PauseHook clears the field in between. The result is null when no source
                // exists.
                var tmpCancelRequest = this._cancelRequest;
                return tmpCancelRequest != null ? tmpCancelRequest.Token : default(CancellationToken?);
            }
        }

        /// <summary>
        /// Uses static object.Equals, so two nulls count as equal; when the values are equal
        /// nothing is raised and false is returned. CallerMemberName fills in the calling
        /// property's name, so ViewTitle's setter raises "ViewTitle".
        /// </summary>
        protected bool SetProperty<T>(ref T storage, T value, [CallerMemberName] string propertyName = null)
        {
            if (Equals(storage, value))
            {
                return false;
            }

            storage = value;
            this.RaisePropertyChanged(propertyName);
            return true;
        }

        /// <summary>
        /// Wraps the action in an analytics command tagged with the given control; causesNavigate
        /// defaults to true.
        /// </summary>
        protected AnalyticsCommand<T> CreateAnalyticsCommand<T>(Action<T> action, NavigationControl control, bool causesNavigate = true)
        {
            return new AnalyticsCommand<T>(control, causesNavigate, action);
        }

        protected AnalyticsCommand CreateAnalyticsCommand(Action action, NavigationControl control, bool causesNavigate = true)
        {
            return new AnalyticsCommand(control, causesNavigate, action);
        }

        /// <summary>
        /// Each get builds a new command instance, and the same holds for the other command
        /// properties here.
        /// </summary>
        public IMusicCommand SettingsNavigateCommand
        {
            get
            {
                return new Command(() => ShowViewModel<SettingsViewModel>());
            }
        }

        public IMusicCommand SearchBrowseNavigateCommand
        {
            get
            {
                return new Command(() => ShowViewModel<SearchBrowseViewModel>());
            }
        }

        public IMusicCommand MenuNavigateCommand
        {
            get
            {
                return new Command(() => this.ShowViewModel<NavigationMenuViewModel>());
            }
        }

        public IMusicCommand PlayerNavigateCommand
        {
            get
            {
                // Navigation is recorded under the GarvaToPlayer control. Play is called after
                // the player page is requested.
                return this.CreateAnalyticsCommand(() =>
                {
                    this.ShowViewModel<PlayerViewModel>();
                    this.PlayerModel.Play();
                }, NavigationControl.GarvaToPlayer);
            }
        }

        /// <summary>
        /// Closes this view model itself.
        /// </summary>
        public IMvxCommand CloseCommand
        {
            get
            {
                return new MvxCommand(() => Close(this));
            }
        }

        public IMusicClient MusicClient
        {
            get
            {
                return Mvx.Resolve<IMusicClient>();
            }
        }

        public IPlaybackAnalyticsCollector PlaybackAnalyticsCollector
        {
            get
            {
                return Mvx.Resolve<IPlaybackAnalyticsCollector>();
            }
        }

        /// <summary>
        /// Read through PlayerModel, so IPlayer is resolved on each access.
        /// </summary>
        public IPlayerDetails PlayerDetails
        {
            get
            {
                return PlayerModel.PlayerDetails;
            }
        }

        public string Version
        {
            get
            {
                // The version is parsed from the full name of the assembly that defines the
                // runtime type, so a derived class in another assembly reports that assembly's
                // version.
                AssemblyName assemblyName = new AssemblyName(GetType().GetTypeInfo().Assembly.FullName);
                return assemblyName.Version.ToString();
            }
        }

        /// <summary>
        /// Off by default; ShowMiniPlayerIfNeeded does nothing unless a derived screen returns
        /// true.
        /// </summary>
        protected virtual bool SupportsMiniPlayer
        {
            get
            {
                return false;
            }
        }

        public IPlayer PlayerModel
        {
            get
            {
                return Mvx.Resolve<IPlayer>();
            }
        }

        protected IDeviceDetails DeviceDetails
        {
            get
            {
                return Mvx.Resolve<IDeviceDetails>();
            }
        }

        protected IClientDetails ClientDetails
        {
            get
            {
                return Mvx.Resolve<IClientDetails>();
            }
        }

        protected IApplicationSettings ApplicationSettings
        {
            get
            {
                return Mvx.Resolve<IApplicationSettings>();
            }
        }

        protected IDispatcher Dispatcher
        {
            // Resolved once on first access and reused for the life of the view model.
            get { return this._dispatcher ?? (this._dispatcher = Mvx.Resolve<IDispatcher>()); }
        }

        protected IMessageBoxDisplayer MessageBoxService
        {
            get
            {
                return Mvx.Resolve<IMessageBoxDisplayer>();
            }
        }

        public virtual Task ResumeHookAsync(bool suppressNavigation = false)
        {
            // Each resume adds this handler and each PauseHook removes one, so the calls should
            // alternate to avoid duplicate handlers.
            this.PlayerDetails.Changed += this.PlayerDetails_Changed;
            this.ShowMiniPlayerIfNeeded();

            // A fresh source per resume; GlobalCancellationToken hands out its token until the
            // next pause.
            this._cancelRequest = new CancellationTokenSource();

            // suppressNavigation skips only the analytics page registration. Subscription and the
            // mini player check still run.
            if (this.NavigationPageName != NavigationPage.UnknownOrMissingPage && !suppressNavigation)
            {
                OnNavigationPageChanged(this.NavigationPageName);
            }

            // Completes synchronously, so overrides can return or await this base call.
            return TaskUtility.NoOperation();
        }

        public virtual void PauseHook()
        {
            // Unsubscribing first stops player changes from opening the mini player on a paused
            // screen.
            this.PlayerDetails.Changed -= this.PlayerDetails_Changed;

            // Blocking wait, so only one thread at a time can cancel, dispose and clear the
            // source.
            this._cancelRequestSemaphore.Wait();
            try
            {
                if (this._cancelRequest != null)
                {
                    // With throwOnFirstException false, every registered callback runs before any
                    // exceptions are thrown together as an AggregateException.
                    this._cancelRequest.Cancel(throwOnFirstException: false);
                    this._cancelRequest.Dispose();
                    // Cleared so that GlobalCancellationToken returns null and a second PauseHook
                    // skips the already disposed source.
                    this._cancelRequest = null;
                }
            }
            finally
            {
                this._cancelRequestSemaphore.Release();
            }
        }

        protected void ShowViewModel<T>(bool isRedirect)
            where T : MvxViewModel
        {
            // Starts from an empty parameter dictionary, so the redirect flag is the only
            // parameter that can be passed.
            ShowViewModel<T>(new Dictionary<string, string>(), isRedirect);
        }

        protected void ShowViewModel<T>(Dictionary<string, string> parameters, bool isRedirect) where T : MvxViewModel
        {
            // The flag is added to the caller's own dictionary; if that dictionary already holds
            // an "isRedirect" key, Dictionary.Add throws ArgumentException.
            if (isRedirect)
            {
                parameters.Add("isRedirect", "true");
                this.ShowViewModel<T>(parameters);
            }
            else
            {
                this.ShowViewModel<T>(parameters);
            }
        }

        /// <summary>
        /// Empty hooks for derived screens; of the three authentication hooks, only the failure
        /// hook has default behaviour.
        /// </summary>
        public virtual void HandleAuthenticationContinuationStart()
        {
        }

        public virtual void HandleAuthenticationSuccess()
        {
        }

        public virtual void HandleAuthenticationFailure(AuthResult result)
        {
            // Shows the error for the given result through the message box service, passing "BVM4"
            // as its tag.
            this.MessageBoxService.ShowGarvaToError(result, "BVM4");
        }

        /// <summary>
        /// Signs the user out at their request: the sign-out is recorded for analytics, the account
        /// goes to the signed-out state (a failure is shown) and the screen's bindings are
        /// refreshed.
        /// </summary>
        protected async System.Threading.Tasks.Task AccountSignOut()
        {
            Mvx.Resolve<GarvaTo.Features.Analytics.IAnalyticsEngine>().Process(new Nokia.Music.Types.UserEvent
            {
                Action = Nokia.Music.Types.UserEventAction.SignOut,
                Initiator = Nokia.Music.Types.UserEventInitiator.User
            });

            // Asks the account to move to the signed-out state and waits for the result.
            var result = await Mvx.Resolve<GarvaTo.Features.Account.IAccount>().ToStateAsync(GarvaTo.Features.Account.AccountStateRequirement.SignedOut);
            if (result.IsFailure)
            {
                // Virtual, so a derived screen's own failure handling runs here too.
                HandleAuthenticationFailure(result);
            }

            RaiseAllPropertiesChanged();
        }

        public bool CheckAppInitialisation()
        {
            // Callers should stop on a false return, because navigation to startup has been
            // requested and this view model is closed.
            if (!this.AppInitialisation.IsAppInitialised())
            {
                Logger.Debug(this, "APP NOT INITIALISED, REDIRECTING TO APP STARTUP");
                ShowViewModel<AppStartupViewModel>();
                this.Close(this);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Only on winStore, winSL and the Android handset app, and only for screens that opt in. Shows the mini player at
        /// most once per view model instance, because ShownMiniPlayer is never reset here.
        /// </summary>
        protected void ShowMiniPlayerIfNeeded()
        {
            // On other platforms this method never shows the mini player.
            if (this.ClientDetails.Platform == Platform.winStore || this.ClientDetails.Platform == Platform.winSL || this.ClientDetails.Platform == Platform.AndroidHandset)
            {
                if (this.SupportsMiniPlayer && !this.ShownMiniPlayer)
                {
                    if (this.PlayerDetails.PlayerState == PlayerState.Starting
                        || this.PlayerDetails.PlayerState == PlayerState.Playing
                        || this.PlayerDetails.PlayerState == PlayerState.Paused)
                    {
                        // Set before navigating so that further Changed events for the same
                        // playback don't open it again; for example, a Starting event followed by
                        // a Playing event shows it once.
                        this.ShownMiniPlayer = true;
                        var extraParams = new Dictionary<string, string>
                        {
                            { NavigationParameterKey.ShowMiniPlayerIfAvailable.ToString(), "true" }
                        };

                        // Passes ShowMiniPlayerIfAvailable as "true" to the mini player view
                        // model.
                        this.ShowViewModel<MiniPlayerViewModel>(extraParams);
                    }
                }
            }
        }

        /// <summary>
        /// Runs for each player details change between resume and pause, and re-checks whether the
        /// mini player should open.
        /// </summary>
        private void PlayerDetails_Changed(IPlayerDetails playerDetails)
        {
            this.ShowMiniPlayerIfNeeded();
        }
    }
}
