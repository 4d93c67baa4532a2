using Cirrious.MvvmCross.ViewModels;
using Nokia.Music.Commands;
using Nokia.Music.Types;
using System;
using Nokia.Music.Features;
using Nokia.Music.Features.Account;
using Nokia.Music.Features.Account.Authentication;
using Nokia.Music.Features.ClientSpecific;
using Nokia.Music.Features.Utilities;
using System.Threading.Tasks;
using Nokia.Music.ViewModels.FTU;
using Nokia.Music.Features.UserHistory.Schema;
using Nokia.Music.Features.Notifications;

namespace Nokia.Music.ViewModels
{
    /// <summary>
    /// View model for prompting user to sign in or sign up
    /// </summary>
    public class SignInRequiredViewModel : FtuBaseViewModel
    {
        #region Fields

        private readonly IAccount _account;
        private readonly IAuthenticationEngine _authenticationEngine;
        private bool _isSigningIn;
        /// <summary>
        /// This is only ever false here, so in the shown code only the Authenticated state triggers
        /// the resume shortcut.
        /// </summary>
        private bool _debugLoginSkipped = false;

        #endregion

        #region Public Properties

        public IAsyncMusicCommand SignInCommand
        {
            get
            {
                return new AsyncCommand(() => OnSignInCommandAsync(AuthenticationStartPoint.Login));
            }
        }

        public IAsyncMusicCommand SignUpCommand
        {
            get
            {
                return new AsyncCommand(() => OnSignInCommandAsync(AuthenticationStartPoint.SignUp));
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [is signing in].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [is signing in]; otherwise, <c>false</c>.
        /// </value>
        public bool IsSigningIn
        {
            get
            {
                return _isSigningIn;
            }
            set
            {
                // The equality guard here repeats what SetProperty normally does, so it has no
                // extra effect.
                if (_isSigningIn != value)
                {
                    SetProperty(ref _isSigningIn, value, "IsSigningIn");
                }
            }
        }

        public override NavigationPage NavigationPageName
        {
            get
            {
                return NavigationPage.SignInRequiredPage;
            }
        }

        #endregion

        #region Constructors

        public SignInRequiredViewModel(
            IAccount account,
            IFtuModel variants,
            IApplicationSettings settings,
            IAuthenticationEngine authenticationEngine)
            : base(variants, settings, account)
        {
            _account = account;
            _authenticationEngine = authenticationEngine;
        }

        #endregion

        public override Task ResumeHookAsync(bool suppressNavigation = false)
        {
            // The check runs on the UI dispatcher without being awaited. The base resume is
            // returned straight away and does not wait for it.
            Dispatcher.ToUiLazy(
                async () =>
                    {
                        if (_account.AccountState == AccountState.FullAccount || _debugLoginSkipped)
                        {
                            // Need this delay to workaround issue in which the UI does not reflect that the signin dialog is closed
                            // So for example if you go through account setup page by first clicking "Sign In" then canceling, the signin still shows
                            await Task.Delay(250);
                            // A user who is already signed in skips this prompt and continues
                            // first-run setup straight away.
                            HandleAuthenticationSuccess();
                        }
                    });

            return base.ResumeHookAsync(suppressNavigation);
        }

        #region Private Methods

        /// <summary>
        /// Called when the sign in or sign up command runs.
        /// </summary>
        /// <param name="startPoint">The start point of the web flow.</param>
        private async Task OnSignInCommandAsync(AuthenticationStartPoint startPoint)
        {
            IsSigningIn = true;

            // The start point has to be set before ToStateAsync, because that call is what starts
            // the web flow that reads it.
            _authenticationEngine.WebFlowStartPoint = startPoint;

            NavigationAnalyticsCollector.RegisterControl(NavigationControl.ManualSignIn);

            var result = await _account.ToStateAsync(AccountStateRequirement.SignIn); 
            
            // After a cancel no handler runs, so IsSigningIn is reset here.
            if (result.Status == AuthStatus.Cancelled)
            {
                IsSigningIn = false;
                return;
            }

            // Status Unknown is treated as success. Every other non-canceled status goes to the
            // failure handler, including any success status.
            if (result.Status == AuthStatus.Ok)
            {
                // This means that user clicked on try again button on the native panel
                Dispatcher.ToUiLazy(HandleAuthenticationSuccess);
            }
            else
            {
                HandleAuthenticationFailure(result);
            }
        }

        #endregion

        /// <summary>
        /// Handles the success of the authentication engine
        /// </summary>
        public async override void HandleAuthenticationSuccess()
        {
            XamarinInsights.Identify(_account.Id, "Name", _account.Id);
            var model = await GetNextViewModelInFTUFlow();

            ShowViewModel(model.ViewModelType, model.ParameterValues);
            
        }

        public override void HandleAuthenticationFailure(AuthResult result)
        {
            IsSigningIn = false;
            base.HandleAuthenticationFailure(result);
        }
    }
}
