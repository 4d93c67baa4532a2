/*
 * Base for MvvmCross view models that provides property-change helpers, an IsLoading flag and a
 * helper for network loads. Shared services are resolved from the Mvx container on every access,
 * except the dispatcher, which is cached. The view calls ResumeHookAsync and PauseHook: resume
 * creates the source behind GlobalCancellationToken, attaches the update handler, checks for
 * updates and records a page view, while pause cancels and clears the source and detaches the
 * handler. PerformPrimaryPageLoadNetworkAction hands HandleResponse to the caller's action, and
 * that callback clears IsLoading and turns failures into error dialogs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using Cirrious.CrossCore;
using Cirrious.MvvmCross.ViewModels;
using Nokia.Music.Commands;
using Nokia.Music.Features;
using Nokia.Music.Features.Account;
using Nokia.Music.Features.Analytics.Collectors;
using Nokia.Music.Features.ClientSpecific;
using Nokia.Music.Features.Errors;
using Nokia.Music.Features.Player;
using Nokia.Music.Features.SoftwareUpdate;
using Nokia.Music.Features.Types.Dialog;
using Nokia.Music.Features.UserHistory;
using Nokia.Music.Features.UserHistory.Schema;
using Nokia.Music.Strings;
using Nokia.Music.Types;
using Nokia.Music.ViewModels.Player;
using Nokia.Music.ViewModels.Settings;
using Nokia.Music.ViewModels.Upgrade;
using ErrorState = Nokia.Music.Features.Player.ErrorState;
using MessageBoxResult = Nokia.Music.Features.Types.Dialog.MessageBoxResult;
using NavigationControl = Nokia.Music.Features.UserHistory.Schema.NavigationControl;

namespace Nokia.Music.ViewModels
{
    /// <summary>
    ///  Abstract base class for ViewModels that uses IMusicClient to communicate with the music service
    /// </summary>
    public abstract class BaseViewModel : MvxViewModel
    {
        /// <summary>
        /// Static, so it is shared by all view models in the process: once any of them shows the
        /// optional-upgrade dialog, none shows it again until the process restarts.
        /// </summary>
        private static bool s_seenOptionalUpgradeMessage;
        /// <summary>
        /// Set by ResumeHookAsync and cancelled, disposed and nulled by PauseHook, so it is
        /// non-null only between a resume and the next pause.
        /// </summary>
        private CancellationTokenSource _cancelRequest;
        private bool _isLoading;
        /// <summary>
        /// Filled on the first read of Dispatcher and reused afterwards.
        /// </summary>
        private IDispatcher _dispatcher;
        private string _viewTitle;

        /// <summary>
        /// IUpdateEngine implementation to allow VMs to check for OTA update
        /// </summary>
        public IUpdateEngine UpdateEngine { get { return Mvx.Resolve<IUpdateEngine>(); } }

        /// <summary>
        /// INavigationAnalyticsCollector implementation to allow VMs to register page views
        /// </summary>
        public INavigationAnalyticsCollector NavigationAnalyticsCollector { get { return Mvx.Resolve<INavigationAnalyticsCollector>(); } }

        /// <summary>
        /// IDownloadAnalyticsCollector implementation to allow VMs to register the state of certain downloads
        /// </summary>
        public IDownloadAnalyticsCollector DownloadAnalyticsCollector { get { return Mvx.Resolve<IDownloadAnalyticsCollector>(); } }

        /// <summary>
        /// The name of the current navigation page used for analytics
        /// </summary>
        public virtual NavigationPage NavigationPageName { get { return NavigationPage.None; } }

        /// <summary>
        /// Registers a page view
        /// </summary>
        public void OnNavigationPageChanged(NavigationPage navigationPageName)
        {
            NavigationAnalyticsCollector.RegisterPage(navigationPageName);
        }

        public string ViewTitle
        {
            get { return _viewTitle; }
            set { SetProperty(ref _viewTitle, value); }
        }



        /// <summary>
        /// Returns true when the ViewModel is performing an I/O operation.
        /// Views can bind a loading panel to "IsLoading". Derived ViewModels that need to
        /// indicate an I/O operation to users should set this property to 'true' before doing
        /// the I/O operation, and to 'false' when the I/O operation completes.
        /// </summary>
        public bool IsLoading
        {
            get { return _isLoading; }
            protected set
            {
                // Skipping equal values means bindings get no redundant change notification.
                if (_isLoading == value)
                {
                    return;
                }

                _isLoading = value;
                RaisePropertyChanged(() => IsLoading);
            }
        }

        /// <summary>
        /// Gets a <see cref="CancellationToken"/> which allows derived ViewModels to call
        /// operations on interfaces like IMusicClient without tracking such tokens in multiple
        /// properties.  The <see cref="CancellationToken"/> is cancelled when PauseHook() is called
        /// from the underlying View.
        /// </summary>
        protected CancellationToken? GlobalCancellationToken
        {
            get
            {
                // The field is read once into a local, so the null check and the Token read use
                // the same instance even if PauseHook clears the field in between.
                var source = _cancelRequest;
                if (source != null)
                {
                    return source.Token;
                }

                // Null before the first ResumeHookAsync and after any PauseHook, so callers must
                // handle a missing token.
                return null;
            }
        }

        /// <summary>
        /// An 'off the shelf' property setter that notifies changes.
        /// </summary>
        /// <remarks>For more information see http://msdn.microsoft.com/en-gb/library/system.componentmodel.inotifypropertychanged.aspx</remarks>
        protected bool SetProperty<T>(ref T storage, T value, [CallerMemberName] String propertyName = null)
        {
            // object.Equals copes with null on either side. An unchanged value returns false and
            // raises nothing, so callers can use the result to run follow-up work only on a real
            // change.
            if (object.Equals(storage, value))
            {
                return false;
            }

            storage = value;
            RaisePropertyChanged(propertyName);

            return true;
        }

        /// <summary>
        /// As SetProperty, with the property named by an expression (<c>() => Name</c>).
        /// </summary>
        protected bool SetProperty<T, TProperty>(ref T storage, T value, Expression<Func<TProperty>> property)
        {
            // The body must be a member access such as () => Name; any other expression body makes
            // this cast throw InvalidCastException.
            return this.SetProperty(ref storage, value, ((MemberExpression)property.Body).Member.Name);
        }

        protected AnalyticsCommand<T> CreateAnalyticsCommand<T>(Action<T> action, NavigationControl control, bool causesNavigate = true)
        {
            return new AnalyticsCommand<T>(control, causesNavigate, action);
        }

        protected AnalyticsCommand CreateAnalyticsCommand(Action action, NavigationControl control, bool causesNavigate = true)
        {
            return new AnalyticsCommand(control, causesNavigate, action);
        }

        public IMusicCommand SettingsNavigateCommand
        {
            get
            {
                // A new Command is built on every read of this property.
                return new Command(() =>
                {
                    ShowViewModel<SettingsViewModel>();
                });
            }
        }

        public IMusicCommand PlayerNavigateCommand
        {
            get
            {
                // Recorded as a MiniPlayer control; the command opens the player view and then
                // resumes playback.
                return CreateAnalyticsCommand(() =>
                {
                    ShowViewModel<PlayerViewModel>();
                    PlayerModel.Play();
                }, NavigationControl.MiniPlayer);
            }
        }

        public IMusicClient MusicClient
        {
            // Resolved from the container on every read rather than cached, unlike Dispatcher.
            get { return Mvx.Resolve<IMusicClient>(); }
        }

        public IUserAnalytics UserAnalytics
        {
            get { return Mvx.Resolve<IUserAnalytics>(); }
        }

        public IPlayerDetails PlayerDetails
        {
            get { return PlayerModel.PlayerDetails; }
        }

        public string Version
        {
            // This uses the assembly of the runtime type, so a derived class in another assembly
            // reports that assembly's version. The value is compared with the
            // "DontPromptForUpdateOnVersion" setting.
            get { return new AssemblyName(GetType().GetTypeInfo().Assembly.FullName).Version.ToString(); }
        }

        public ITaskLauncher TaskLauncher
        {
            get { return Mvx.Resolve<ITaskLauncher>(); }
        }

        public IPlayer PlayerModel
        {
            get { return Mvx.Resolve<IPlayer>(); }
        }

        protected IDeviceDetails DeviceDetails
        {
            get { return Mvx.Resolve<IDeviceDetails>(); }
        }

        protected IApplicationSettings ApplicationSettings
        {
            get { return Mvx.Resolve<IApplicationSettings>(); }
        }

        protected IDispatcher Dispatcher
        {
            get { return _dispatcher ?? (_dispatcher = Mvx.Resolve<IDispatcher>()); }
        }

        protected IErrorDisplayer ErrorService
        {
            get { return Mvx.Resolve<IErrorDisplayer>(); }
        }

        public virtual async Task ResumeHookAsync(bool suppressNavigation = false)
        {
            // This CancellationToken allows derived ViewModels to call operations on
            // interfaces like IMusicClient without tracking such tokens in multiple properties.
            _cancelRequest = new CancellationTokenSource();

            if (!suppressNavigation)
            {
                // With suppressNavigation set, no update handler is attached, so update prompts are
                // suppressed for this resume.
                UpdateEngine.UpdateAvailable += UpdateEngineOnUpdateAvailable;
            }

            if (UpdateEngine.IsInitialised)
            {
                // The handler is attached before this check, so an update result raised during the
                // check can reach it.
                await UpdateEngine.CheckUpdateAsync();
            }

            // A page view is recorded only when a derived class overrides NavigationPageName and
            // navigation is not suppressed.
            if (NavigationPageName != NavigationPage.None && !suppressNavigation)
            {
                OnNavigationPageChanged(NavigationPageName);
            }
        }

        public virtual void PauseHook()
        {
            var cancelSource = _cancelRequest;
            // The handler is detached unconditionally; removing a handler that was never added
            // leaves the event unchanged.
            UpdateEngine.UpdateAvailable -= UpdateEngineOnUpdateAvailable;
            if (cancelSource != null)
            {
                // The field is cleared before cancelling, so GlobalCancellationToken returns null
                // from here on. Cancel(false) runs all registered callbacks before any exception
                // is thrown, and the source is then disposed.
                _cancelRequest = null;
                cancelSource.Cancel(false);
                cancelSource.Dispose();
            }
        }

        /// <summary>
        /// The action must pass its Response to the supplied HandleResponse callback, because that
        /// call clears IsLoading. With no network, the action never runs: an error with code "BVM1"
        /// is shown, the view model closes on dismissal, and IsLoading is reset here.
        /// </summary>
        protected void PerformPrimaryPageLoadNetworkAction<T>(Action<Func<Response<T>, T>> networkAction)
        {
            IsLoading = true;

            if (!HasNetworkConnection())
            {
                ErrorService.ShowGarvaToError(ErrorState.NotConnected, "BVM1",
                    result =>
                    {
                        Close(this);
                    }, false);

                IsLoading = false;
            }
            else
            {
                networkAction(HandleResponse);
            }
        }

        /// <summary>
        /// On success this returns Result; otherwise it returns default(T), which is null for
        /// reference types. A cancelled call returns quietly, a timeout shows LimitedConnectivity
        /// ("BVM2"), and any other failure shows ServiceIssue ("BVM3").
        /// </summary>
        protected T HandleResponse<T>(Response<T> response)
        {
            IsLoading = false;

            if (response.Succeeded)
            {
                return response.Result;
            }

            if (!(response.Error is ApiCallCancelledException))
            {
                if (response.RequestTimedOut)
                {
                    ErrorService.ShowGarvaToError(ErrorState.LimitedConnectivity, "BVM2");
                }
                else
                {
                    ErrorService.ShowGarvaToError(ErrorState.ServiceIssue, "BVM3");
                }
            }

            return default(T);
        }

        protected void ShowViewModel<T>(bool isRedirect)
            where T : MvxViewModel
        {
            // A redirect passes the parameter "isRedirect" = "true" to the target view model.
            if (isRedirect)
            {
                base.ShowViewModel<T>(new Dictionary<string, string>
                {
                    {"isRedirect", "true"}
                });
            }
            else
            {
                base.ShowViewModel<T>();
            }
        }

        private void UpdateEngineOnUpdateAvailable(UpdateResponse updateResponse)
        {
            // A mandatory update opens the upgrade view and closes this one, and no prompt is
            // offered.
            if (updateResponse.Type == UpdateType.Mandatory)
            {
                ShowViewModel<MandatoryUpgradeViewModel>();
                Close(this);
            }
            else
            {
                if (s_seenOptionalUpgradeMessage || ApplicationSettings.Value<string>("DontPromptForUpdateOnVersion") == Version)
                {
                    return;
                }

                MessageBoxInfo messageBoxInfo = new MessageBoxInfo
                {
                    MessageBody = new[] { Translation.C_UpgradeDialogBody },
                    MessageTitle = Translation.C_UpgradeDialogTitle,
                    PositiveButtonLabel = Translation.C_UpdateButton,
                    CheckBoxLabel = Translation.C_UpgradeDialogCheckBoxLabel,
                    PositiveButtonAction = messageBoxResult =>
                    {
                        TaskLauncher.LaunchStoreForUpgrade();
                    },
                    NegativeButtonLabel = Translation.C_NotNowButton,
                    NegativeButtonAction = messageBoxResult =>
                    {
                        // The opt-out is stored only when the checkbox was ticked; "Not now" alone
                        // still allows a prompt in a later process.
                        if (messageBoxResult.IsOptionChecked)
                        {
                            ApplicationSettings.PutValue("DontPromptForUpdateOnVersion", Version);
                        }

                    }
                };

                // The flag is set before the dialog is shown, so another UpdateAvailable during
                // this process cannot open a second prompt.
                s_seenOptionalUpgradeMessage = true;

                ErrorService.ShowDialog(messageBoxInfo);
            }
        }

        private bool HasNetworkConnection()
        {
            // Any connection type other than None counts as connected.
            return DeviceDetails.NetworkConnectionType != ConnectionType.None;
        }

        /// <summary>
        /// An empty hook that derived view models may override; the base does nothing.
        /// </summary>
        public virtual void HandleAuthenticationContinuationStart()
        {
        }

        public virtual void HandleAuthenticationSuccess()
        {
        }

        public virtual void HandleAuthenticationFailure(AuthResult result)
        {
            // By default an authentication failure shows the error for the given AuthResult with
            // code "BVM4".
            ErrorService.ShowGarvaToError(result, "BVM4");
        }
    }
}
