namespace Nokia.Music.Navigation
{
    using System;
    using System.Threading.Tasks;
    using Nokia.Music.Features.Account;
    using Nokia.Music.Features.Errors;
    using Nokia.Music.Features.Player;
    using Nokia.Music.Features.Protocol;
    using Nokia.Music.Features.Types.Dialog;
    using Nokia.Music.Features.Utilities;
    using Nokia.Music.Features.Utilities.Logging;
    using Nokia.Music.FTU;
    using Nokia.Music.Private.Types.FTU;

    /// <summary>
    /// A class for navigating to deep links (URI protocol)
    /// </summary>
    public class DeepLinkNavigation : Cirrious.MvvmCross.ViewModels.MvxNavigatingObject, IDeepLinkNavigation
    {
        /// <summary>
        /// A factory for deciding which deep link protocol action to use
        /// </summary>
        private readonly IDeepLinkActionFactory _actionFactory;

        /// <summary>
        /// Protocol handler used for validating and parsing the URI
        /// </summary>
        private readonly IProtocolHandler _protocolHandler;

        /// <summary>
        /// A model for displaying the privacy agreement
        /// </summary>
        private readonly ITermsPrivacyModel _termsPrivacyModel;

        /// <summary>
        /// Used to determine if the ftu is required
        /// </summary>
        private readonly IFtuModel _ftuModel;

        /// <summary>
        /// A model for displaying error messages
        /// </summary>
        private readonly IErrorDisplayer _errorDisplayer;

        /// <summary>
        /// The GarvaTo account on this device.
        /// </summary>
        private readonly IAccount _account;

        /// <summary>
        /// Initializes a new instance of the DeepLinkNavigation class.
        /// </summary>
        /// <param name="protocolHandler">Handler for mapping deep links</param>
        /// <param name="termsPrivacyModel">Model for settings</param>
        /// <param name="actionFactory">A factory for creating deep link actions</param>
        /// <param name="ftuModel">Ftu model for validating licensing</param>
        /// <param name="errorDisplayer">Error displayer</param>
        /// <param name="account">GarvaTo account on this device.</param>
        public DeepLinkNavigation(IProtocolHandler protocolHandler, ITermsPrivacyModel termsPrivacyModel, IDeepLinkActionFactory actionFactory, IFtuModel ftuModel, IErrorDisplayer errorDisplayer, IAccount account)
        {
            this._protocolHandler = protocolHandler;
            this._termsPrivacyModel = termsPrivacyModel;
            this._actionFactory = actionFactory;
            this._ftuModel = ftuModel;
            this._errorDisplayer = errorDisplayer;
            this._account = account;
        }

        /// <summary>
        /// Async method which creates the TermsPrivacyViewModel if necessary, the model is responsible
        /// of navigating homeafter user acceptance.
        /// </summary>
        /// <param name="link">Uri to use in the navigation</param>
        /// <returns>A task that completes when handling and prepaing next step is completed.</returns>
        public async Task HandleUriAsync(Uri link)
        {
            // Link must not be null, as AbsoluteUri is read before any check.
            Logger.Info(this, "HandleUriAsync: {0}", link.AbsoluteUri);

            // ensure ftu showing
            if (!this.EnsurePrivacyShown(link.ToString()))
            {
                // Without usage-data consent the link is never parsed or acted on; only the home
                // screen is opened.
                await this.DefaultNavigationAction();
                return;
            }

            await this._ftuModel.InitialiseAsync();

            // InitialiseAsync can finish without initialising; the sign-in experience read below
            // is only meaningful once it has, so the link falls back to home instead.
            if (!_ftuModel.IsInitialised)
            {
                Logger.Error(this, "Cannot handle deeplink because client configuration could not be fetched");
                await this.DefaultNavigationAction();
                return;
            }

            // The sign-in experience raises the requirement to SignIn; any other value only
            // needs the Anonymous account state.
            var states = _ftuModel.SignInExperience == SigninExperienceEnum.Signin ? AccountStateRequirement.SignIn : AccountStateRequirement.Anonymous;
            AuthResult result = await _account.ToStateAsync(states);
            // Any status other than Ok, including a user cancelling sign-in, drops the link
            // and returns home.
            if (result.Status != AuthStatus.Ok)
            {
                Logger.Error(this, "Cannot handle deeplink because anonymous usage is disabled and user not signed in");
                await this.DefaultNavigationAction();
                return;
            }

            RedirectDestination action = this._protocolHandler.MapUri(link);
            // A null result means the handler could not map the URI to a known destination; that
            // is treated as a plain fallback to home, not as an error.
            if (null == action)
            {
                await this.DefaultNavigationAction();
                return;
            }

            // Parameters are validated by the same action that will run them, so a known redirect
            // type with bad parameters still shows an error rather than failing inside Invoke.
            IDeepLinkAction protocolAction = this._actionFactory.CreateAction(action.RedirectType);
            if (await protocolAction.IsValidAsync(action.Parameters))
            {
                await protocolAction.Invoke(action.Parameters);
            }
            else
            {
                // The error callback returns home whatever the user picks in the message box, so
                // an invalid command never leaves the app on a blank page.
                _errorDisplayer.ShowGarvaToError(ErrorState.Unexpected, "DLN1", messageBoxResult => DefaultNavigationAction(), false);
            }
        }

        /// <summary>
        /// Helper method to navigate home.
        /// </summary>
        /// <returns>A task that completes when the home navigation has been invoked.</returns>
        private async Task DefaultNavigationAction()
        {
            NavigateHome navigateHome = new NavigateHome();
            // NavigateHome is invoked with no parameters; it is created fresh on every fallback.
            await navigateHome.Invoke(null);
        }

        private bool EnsurePrivacyShown(string link)
        {
            // Returns true only when usage data is allowed; the link text does not affect the
            // result.
            if (!_termsPrivacyModel.AllowUsageData)
            {
                return false;
            }

            return true;
        }
    }
}
