/*
 * Routes an incoming link into the app. It first loads client configuration and brings the account
 * into the state that configuration requires, then maps the link to a redirect, builds the
 * matching action and runs it if the action accepts its parameters. Each failure ends on the
 * startup screen, either directly or after an error dialog.
 */
using System;
using System.Threading.Tasks;
using Cirrious.MvvmCross.ViewModels;
using GarvaTo.FTU;
using GarvaTo.Features.Account;
using GarvaTo.Features.Errors;
using GarvaTo.Features.Player;
using GarvaTo.Features.Protocol;
using GarvaTo.Features.Types.Dialog;
using GarvaTo.ViewModels;
using Nokia.Music.Private.Types.FTU;
using GarvaTo.Features;
using GarvaTo.Features.Utilities;
using GarvaTo.Features.Utilities.Logging;

namespace GarvaTo.Navigation
{
    public class DeepLinkNavigation : MvxNavigatingObject, IDeepLinkNavigation
    {
        private readonly IDeepLinkActionFactory _actionFactory;
        private readonly IProtocolHandler _protocolHandler;
        private readonly ITermsPrivacyModel _termsPrivacyModel;
        private readonly IFtuModel _ftuModel;
        private readonly IMessageBoxDisplayer _messageBoxDisplayer;
        private readonly IAccount _account;
        private readonly IExternalNavigation _externalNavigation;

        public DeepLinkNavigation(IProtocolHandler protocolHandler, ITermsPrivacyModel termsPrivacyModel, IDeepLinkActionFactory actionFactory, IFtuModel ftuModel, IMessageBoxDisplayer messageBoxDisplayer, IAccount account, IExternalNavigation externalNavigation)
        {
            _protocolHandler = protocolHandler;
            _termsPrivacyModel = termsPrivacyModel;
            _actionFactory = actionFactory;
            _ftuModel = ftuModel;
            _messageBoxDisplayer = messageBoxDisplayer;
            _account = account;
            _externalNavigation = externalNavigation;
        }

        /// <summary>
        /// Converts a link to a page of the app and navigates to it.
        /// It will change state if the action requires signin and the user is not signed-in.
        /// If the link is not valid an error is shown and the app navigates to the startup page.
        /// </summary>
        /// <param name="link">GarvaTo URI link or URL</param>
        /// <returns>the type of the action that was executed, or null if the link was not valid</returns>
        public async Task<Type> HandleUriAsync(Uri link)
        {
            Logger.Info(this, "HandleUriAsync: {0}", link.AbsoluteUri);

            // Configuration must be loaded first, because the sign-in requirement below is read
            // from it.
            await _ftuModel.InitialiseAsync();
            if (!_ftuModel.IsInitialised)
            {
                Logger.Error(this, "Cannot handle deeplink because client configuration could not be fetched");
                return await ExecuteNavigationAction<AppStartupViewModel>();
            }

            // When the configured sign-in experience is None an anonymous session is enough; any
            // other setting demands a real sign-in.
            var result = await _account.ToStateAsync(_ftuModel.SignInExperience == SigninExperienceEnum.None ? AccountStateRequirement.AnonymouslySignedIn : AccountStateRequirement.SignedIn);
            if (result.Status != AuthStatus.Success)
            {
                Logger.Error(this, "Cannot handle deeplink because anonymous usage is disabled and user not signed in");
                return await ExecuteNavigationAction<AppStartupViewModel>();
            }

            var redirectDestination = await _protocolHandler.MapUri(link);
            if (redirectDestination == null) // no action defined for link - default still needs to be completed
            {
                // An unmapped web address is handed to the browser and the app still shows the
                // startup screen; any other unmapped link goes to startup alone.
                if (link.Scheme == "http" || link.Scheme == "https")
                {
                    _externalNavigation.RedirectToBrowser(link.AbsoluteUri);
                    return await ExecuteNavigationAction<AppStartupViewModel>();
                }
                return await ExecuteNavigationAction<AppStartupViewModel>();
            }

            IDeepLinkAction action = _actionFactory.CreateAction(redirectDestination.RedirectType);

            // Each action judges its own parameters, and it is invoked only when it accepts them.
            // Its type is returned so that callers can test it with IsPlaybackAction.
            if (await action.IsValidAsync(redirectDestination.Parameters))
            {
                await action.Invoke(redirectDestination.Parameters);
                return action.GetType();
            }
            else
            {
                // The startup screen is shown from the dialog callback, so it appears only once
                // the dialog reports a result.
                _messageBoxDisplayer.ShowGarvaToError(ErrorState.NoContent, "IPM4", dialogResult => this.ShowViewModel<AppStartupViewModel>());
            }

            // Null is returned only on this rejected-parameters path; every earlier fallback
            // returns the startup navigation action's type.
            return null;
        }

        /// <summary>
        /// Matches only the four listed playback action types, so PlayPlaylistAction reports false.
        /// </summary>
        public bool IsPlaybackAction(Type actionType)
        {
            return actionType == typeof(PlayArtistMixAction) || 
                actionType == typeof(PlayMeAction) || 
                actionType == typeof(PlayMixAction) || 
                actionType == typeof(PlaySharedMixAction);
        }

        /// <summary>
        /// Builds the navigation action directly, runs it with no parameters and returns its closed
        /// generic type.
        /// </summary>
        private async Task<Type> ExecuteNavigationAction<T>() where T : BaseViewModel
        {
            var navigationAction = new NavigationAction<T>();
            await navigationAction.Invoke(null);
            return navigationAction.GetType();
        }

        /// <summary>
        /// Returns the usage-data setting as it stands; the link argument is not read.
        /// </summary>
        private bool EnsurePrivacyShown(string link)
        {
            if (!_termsPrivacyModel.AllowUsageData)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Passes the address straight to external navigation; the returned task holds no further
        /// work.
        /// </summary>
        public async Task RedirectToBrowser(string uri)
        {
            _externalNavigation.RedirectToBrowser(uri);
        }
    }
}
