/*
 * Represents the signed-in single sign-on state, which reports a full account and handles token
 * refresh and sign-out through AuthenticationEngine and Account. A failed refresh check and any
 * move to another state both go through SignOutSsoAsync. That method switches Account to
 * signed-out only after the engine's sign-out returns Ok.
 */
using System;
using System.Threading.Tasks;
using Nokia.Music.Features.Utilities.Logging;

namespace Nokia.Music.Features.Account.SignInStates
{
    internal sealed class SsoSignInState : BaseSignInState
    {
        public override AccountState AccountState => AccountState.FullAccount;

        protected override async Task<AuthResult> MoveToState(AccountStateRequirement requirement)
        {
            return await SignOutSsoAsync(requirement);
        }

        protected override async Task<AuthResult> RefreshTokenIfNecessary(AccountStateRequirement requirement)
        {
            // A false result means the refresh check reported Fail, so the state signs out and
            // returns the sign-out result instead of Ok.
            var cacheResult = await CheckTokenValidityAsync();
            if (!cacheResult)
            {
                Logger.Warning(this, "Failed to refresh token. User is no longer signed in");
                return await SignOutSsoAsync(requirement);
            }

            return new AuthResult(AuthStatus.Ok, null);
        }

        protected override bool CanCurrentStateFulfill(AccountStateRequirement requirement)
        {
            // Returns false only for SignedOut, so every other requirement is met by staying in
            // this state.
            return requirement != AccountStateRequirement.SignedOut;
        }

        /// <summary>
        /// Checks whether the current token is valid, and attempts to refresh it if not.
        /// </summary>
        private async Task<bool> CheckTokenValidityAsync()
        {
            var result = await AuthenticationEngine.CheckTokenRefreshAsync();

            // Only Ok pushes the engine's refreshed Id and Token into Account. Any other status
            // except Fail still counts as valid but leaves Account unchanged.
            if (result.Status == AuthStatus.Ok)
            {
                Logger.Debug(this, "Successfully refreshed SSO Token");
                Account.ConfigureUser(AuthenticationEngine.Id, AuthenticationEngine.Token);
            }

            return result.Status != AuthStatus.Fail;
        }

        private async Task<AuthResult> SignOutSsoAsync(AccountStateRequirement requirement)
        {
            Logger.Critical(this, "Signing out");
            var result = await AuthenticationEngine.SignOutAsync();
            // Account switches to signed-out only after the engine confirms. Any status other than
            // Ok ends in a Fail result carrying "signout_fail".
            if (result.Status == AuthStatus.Ok)
            {
                await Account.SwitchToSignedOutAsync();
                return new AuthResult(AuthStatus.Ok, null);
            }
            var signedOut = requirement == AccountStateRequirement.SignedOut && result.Status == AuthStatus.Ok;
            var userIntentAccepted = requirement == AccountStateRequirement.SignIn && result.Status == AuthStatus.Ok;
            return result.Status == AuthStatus.Ok || signedOut || userIntentAccepted
                ? new AuthResult(AuthStatus.Ok, null) // Sign-out complete
                : new AuthResult(AuthStatus.Fail, "signout_fail");
        }
    }
}
