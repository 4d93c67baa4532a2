using System;
using System.Threading.Tasks;

using GarvaTo.Features.Account.Authentication;
using GarvaTo.Features.Utilities.Logging;
using Nokia.Music.Internal.Authorization;
using Nokia.Music.Private.Types.FTU;
using Nokia.Music.Types;
using Nokia.Music;

namespace GarvaTo.Features.Account.SignInStates
{
    /// <summary>
    /// Signed-out state. Only a SignedOut requirement is fulfilled in place; everything else
    /// attempts a sign-in.
    /// </summary>
    internal sealed class NullSignInState : BaseSignInState
    {
        public override AccountState AccountState
        {
            get { return AccountState.None; }
        }

        protected override bool CanCurrentStateFulfill(AccountStateRequirement requirement)
        {
            return requirement == AccountStateRequirement.SignedOut;
        }

        public override Task OnSwitchedToAsync(ISignInState previousState)
        {
            // Entering this state clears the user and token and falls back to the client's
            // configured country for territory.
            Account.ConfigureUser(null, null);
            Account.ConfigureTerritory(ClientSettings.CountryCode);

            return TaskUtility.NoOperation();
        }

        protected override async Task<AuthResult> HandleSsoSignInFailure(AuthResult result, AccountStateRequirement requirement)
        {
            // Fallback to anonymous applies only to stores whose sign-in experience is
            // AnonymousOrSso.
            if (StoreConfiguration.SignInExperience != SigninExperienceEnum.AnonymousOrSso)
            {
                Logger.Warning(this, "SSO sign-in failed with '{0}'. Fallback to anonymous is disallowed.", result.Status);
                return result;
            }

            // If the SSO sign in fails and anonymous is available try falling back to the anonymous
            // account (but only if the user has not manually signed out before)
            if (ApplicationSettings.HasSignedOut == false)
            {
                Logger.Warning(this, "SSO sign-in failed with '{0}'. Trying to fall back to anonymous account.", result.Status);
                AuthStatus anonSignInResult = await SignInAnonAsync();
                // When anonymous is disallowed, a client-credentials token still lets the app make
                // non-user calls.
                if (anonSignInResult == AuthStatus.Disallowed)
                {
                    Logger.Warning(this, "Anonymous sign-in not allowed, dropping back to client-credentials token");
                    await ObtainClientToken();
                }

                // Anonymous success counts as Ok only for silent sign-in; an explicit sign-in
                // still reports the original SSO failure to the caller.
                return anonSignInResult == AuthStatus.Ok && requirement == AccountStateRequirement.SilentSignIn
                    ? new AuthResult(AuthStatus.Ok)
                    : new AuthResult(result.Status, result.ErrorCode);
            }

            return result;
        }

        protected override async Task<AuthResult> MoveToState(AccountStateRequirement requirement)
        {
            if (StoreConfiguration.SignInExperience != SigninExperienceEnum.AnonymousOrSso)
            {
                // Anonymous usage is disabled. If the sign in engine is available attempt a silent sign in
                // to obtain a user account before considering raising the sign in ui for the user.
                Logger.Info(this, "Anonymous usage is disabled - attempting silent sign-in");

                // Silent attempt first, so an already authorised user is signed in without UI.
                AuthResult signInResult = await SignInSsoAsync(AccountStateRequirement.SilentSignIn);
                if (signInResult.Status == AuthStatus.Ok)
                {
                    return new AuthResult(AuthStatus.Ok);
                }

                // A silent request must not fall through to interactive sign-in, so it stops here
                // with only a client token.
                if (requirement == AccountStateRequirement.SilentSignIn)
                {
                    // if we are in this bit of the code, we have had no account, we are not allowed anonymous accounts, and silent sign in has failed
                    // we need to obtain a token to allow discovery/search calls
                    Logger.Warning(this, "Cannot move state as anonymous usage disabled and no account signed in");
                    await ObtainClientToken();

                    return new AuthResult(AuthStatus.Fail, "disallowed");
                }

                // fall through to SignInSSO
            }

            // Anonymous usage is enabled so should be safe to assume the request was initiated by the user
            Logger.Debug(this, "Attempting to execute op so try upgrade to SSO");
            return await SignInSsoAsync(requirement);
        }

        private async Task ObtainClientToken()
        {
            // A failed or empty response leaves the account untouched.
            Response<TokenResponse> result = await MusicClient.GetClientTokenAsync(Scope.ClientServerToken);

            if (result.Succeeded && result.Result != null)
            {
                Logger.Debug(this, "Client token successfully retrieved");
                Account.ConfigureUser(null, new OAuthToken
                {
                    BearerToken = result.Result.AccessToken,
                    Expiry = result.Result.ExpiresUtc
                });
            }
        }
    }
}
