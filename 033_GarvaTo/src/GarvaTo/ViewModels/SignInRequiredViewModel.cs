/*
 * Handles the sign-in screen. The sign-in and sign-up commands mark the screen busy, tell the
 * authentication engine which web flow to start, log the choice for analytics and ask the account
 * to become authenticated. A successful result, or an already authenticated account found on
 * resume, leads to HandleAuthenticationSuccess, which starts the app through IMvxAppStart with the
 * deep link stored by Init. Failures reset the busy flag and show the base error, and a separate
 * command sends diagnostic logs while keeping itself disabled.
 */
using System.Threading.Tasks;
using Cirrious.MvvmCross.ViewModels;
using GarvaTo.Commands;
using GarvaTo.Features.Account;
using GarvaTo.Features.Account.Authentication;
using GarvaTo.Features.Diagnostics;
using GarvaTo.Features.UserHistory.Schema;
using GarvaTo.Features.Utilities;

namespace GarvaTo.ViewModels
{
    /// <summary>
    /// NavigationPageName is overridden, so the sign-in page is registered for analytics on each
    /// resume.
    /// </summary>
    public class SignInRequiredViewModel : BaseViewModel
    {
        private readonly IAccount _account;
        private readonly IAuthenticationEngine _authenticationEngine;
        private readonly IMvxAppStart _appStartup;
        private readonly IFtuModel _ftuModel;
        private readonly IEnhancedLogging _enhancedLogging;
        /// <summary>
        /// Set by Init and cleared once the app is started with it.
        /// </summary>
        private string _deepLink;
        private bool _isSigningIn;
        private bool _debugLoginSkipped;
        private bool _isSendDebugLogsEnabled;

        /// <summary>
        /// Gets a value indicating whether or not the user is in 'sign up' experience, i.e. they aren't an existing user.
        /// </summary>
        public bool SignInExperience
        {
            // True only for NotAuthenticated; every other account state gives false.
            get
            {
                if (this._account.AccountState == AccountState.NotAuthenticated)
                {
                    return true;
                }

                return false;
            }
        }

        public IAsyncMusicCommand SignInCommand
        {
            get
            {
                // Each access creates a new command; sign-in and sign-up share one handler and
                // differ only in the start point they pass.
                return new AsyncCommand(()=>this.OnSignInCommandAsync(AuthenticationStartPoint.SignIn));
            }
        }

        public IAsyncMusicCommand SignUpCommand
        {
            get
            {
                return new AsyncCommand(()=>this.OnSignInCommandAsync(AuthenticationStartPoint.SignUp));
            }
        }

        public IMusicCommand ContinueNavigateCommand
        {
            get
            {
                // Goes on to the main container without changing the account state.
                return new Command(() =>
                {
                    this.ShowViewModel<MainContainerViewModel>();
                });
            }
        }

        public bool IsSigningIn
        {
            get { return this._isSigningIn; }
            set
            {
                if (this._isSigningIn != value)
                {
                    this.SetProperty(ref this._isSigningIn, value);
                }
            }
        }

        public IEnhancedLogging EnhancedLogging
        {
            get { return this._enhancedLogging; }
        }

        public IAsyncMusicCommand SendDebugLogsCommand
        {
            get
            {
                return new AsyncCommand(SendDebugLogsAsync);
            }
        }

        public bool IsSendDebugLogsEnabled
        {
            get
            {
                return this._isSendDebugLogsEnabled;
            }
            set
            {
                this.SetProperty(ref this._isSendDebugLogsEnabled, value);
            }
        }

        public override NavigationPage NavigationPageName
        {
            get
            {
                return NavigationPage.SignInPage;
            }
        }

        /// <summary>
        /// Keeps the services passed in; nothing is called until a command runs or the screen
        /// resumes.
        /// </summary>
        public SignInRequiredViewModel(IMvxAppStart appStartup, IAccount account, 
            IAuthenticationEngine authenticationEngine, IFtuModel ftuModel, IEnhancedLogging enhancedLogging)
        {
            this._appStartup = appStartup;
            this._account = account;
            this._authenticationEngine = authenticationEngine;
            this._ftuModel = ftuModel;
            this._enhancedLogging = enhancedLogging;
        }

        public override Task ResumeHookAsync(bool suppressNavigation = false)
        {
            // When this app gets dormant, on resume it is possible to get here at the same time as
            // the auth engine completing its account refresh. In this case there's no auth
            // event raised to encouraging us to move forward, so check the account state here.
            this.Dispatcher.ToUiLazy(async () =>
                {
                    // Checked on the UI thread whenever the dispatcher runs it, which may be after
                    // the base resume below has already completed.
                    if (this._account.AccountState == AccountState.Authenticated || this._debugLoginSkipped)
                    {
                        await Task.Delay(250);      // allow time for continuation event to have been raised
                        this.HandleAuthenticationSuccess();
                    }
                });

            // The base resume runs at once, without waiting for the queued check.
            return base.ResumeHookAsync(suppressNavigation);
        }

        /// <summary>
        /// Receives the deepLink navigation parameter, which is kept until a successful sign-in
        /// passes it to the app start.
        /// </summary>
        public void Init(string deepLink)
        {
            this._deepLink = deepLink;
        }

        /// <summary>
        /// IsSigningIn stays true on success. The cancel and failure paths reset it.
        /// </summary>
        private async Task OnSignInCommandAsync(AuthenticationStartPoint startPoint)
        {
            // Set before any await, so the screen shows the busy state for the whole sign-in.
            this.IsSigningIn = true;

            this._authenticationEngine.WebFlowStartPoint = startPoint;

            // Records the SignIn or SignUp control to match the start point.
            this.NavigationAnalyticsCollector.RegisterControl(startPoint == AuthenticationStartPoint.SignIn ? NavigationControl.SignIn : NavigationControl.SignUp);

            AuthResult result = await this._account.ToStateAsync(AccountStateRequirement.Authenticated);
            switch (result.Status)
            {
                // Cancel returns with no message.
                case AuthStatus.Cancel:
                    {
                        this.IsSigningIn = false;
                        return;
                    }

                case AuthStatus.Success:
                    {
                        // Success handling is posted to the UI thread instead of running in the
                        // await continuation.
                        Dispatcher.ToUiLazy(() =>
                        {
                            this.HandleAuthenticationSuccess();
                        });
                        break;
                    }
                // Covers any status other than Cancel and Success; it goes through the override
                // below, which clears IsSigningIn before the error is shown.
                default:
                    {
                        this.HandleAuthenticationFailure(result);
                        break;
                    }
            }
        }

        public override async void HandleAuthenticationSuccess()
        {
            // Uses the deep link from Init. Clearing it afterwards means a second success, for
            // example from both the resume check and the sign-in command, starts without it.
            this._appStartup.Start(this._deepLink);
            this._deepLink = null;
        }

        public override void HandleAuthenticationFailure(AuthResult result)
        {
            // Cleared before the base error display so the sign-in controls can be used again.
            this.IsSigningIn = false;

            base.HandleAuthenticationFailure(result);
        }

        private async Task SendDebugLogsAsync()
        {
            // Disabled while the logs are sent so the command can't run twice at once, then
            // enabled again after SendLogs completes.
            this.IsSendDebugLogsEnabled = false;
            await Diagnostic.SendLogs();
            this.IsSendDebugLogsEnabled = true;
        }
    }
}
