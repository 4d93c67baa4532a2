/*
 * Models a fully signed-in SSO account. Any requirement except SignedOut is met in place:
 * ToStateAsync starts a background token check and returns Ok at once, and the real outcome
 * arrives through TokenRefreshStatusChanged. A failed check or a SignedOut request signs out
 * through the authentication engine, clears the user config and switches the account to signed
 * out.
 */
using System;
using System.Threading.Tasks;

using GarvaTo.Features.Account.Authentication;
using GarvaTo.Features.Analytics;
using GarvaTo.Features.Utilities.Logging;
using Nokia.Music.Types;

namespace GarvaTo.Features.Account.SignInStates
{
    internal sealed class SsoSignInState : BaseSignInState
    {
        /// <summary>
        /// The running token check, or null when none is running; it is started under
        /// _tokenCheckLock and reset by the task itself.
        /// </summary>
        private Task _tokenCheckTask;

        public override AccountState AccountState
        {
            get { return AccountState.FullAccount; }
        }

        protected override async Task<AuthResult> MoveToState(AccountStateRequirement requirement)
        {
            return await SignOutSsoAsync(requirement);
        }

        protected override AuthResult RefreshTokenIfNecessary(AccountStateRequirement requirement)
        {
            // The lock stops two overlapping calls from both starting a check; later callers get
            // Ok without waiting.
            lock (_tokenCheckLock)
            {
                if (_tokenCheckTask == null)
                {
                    _tokenCheckTask = Task.Run(async () =>
                    {
                        bool isLogGood = await CheckTokenValidityAsync();

                        if (!isLogGood)
                        {
                            Logger.Warning(this, "Failed to refresh token. User is no longer signed in");
                            // Sign-out on a failed check reuses the requirement from the call that
                            // started the check.
                            AuthResult signInResult = await SignOutSsoAsync(requirement);
                            OnTokenRefreshStatusChanged(signInResult);
                            _tokenCheckTask = null;
                        }
                        else
                        {
                            OnTokenRefreshStatusChanged(new AuthResult(AuthStatus.Ok));
                            _tokenCheckTask = null;
                        }
                    });
                }
            }

            // Returned before the check finishes, so only event listeners learn whether the token
            // was valid.
            return new AuthResult(AuthStatus.Ok);
        }

        protected override bool CanCurrentStateFulfill(AccountStateRequirement requirement)
        {
            return requirement != AccountStateRequirement.SignedOut;
        }

        private async Task<bool> CheckTokenValidityAsync()
        {
            AuthResult result = await AuthenticationEngine.CheckTokenRefreshAsync(Account.Id, Account.Token);
            if (result.Status == AuthStatus.Ok)
            {
                Logger.Debug(this, "Successfully refreshed SSO Token");
                Account.ConfigureUser(result.Id, result.Token);
            }

            // Only Fail signs the user out; for example, a NoNetwork result keeps the user signed
            // in with the old token.
            return result.Status != AuthStatus.Fail; // Sign out if failed
        }

        private async Task<AuthResult> SignOutSsoAsync(AccountStateRequirement requirement)
        {
            Logger.Critical(this, "Signing out");
            AuthResult result = await AuthenticationEngine.SignOutAsync();

            bool hasSignedOut = result.Status == AuthStatus.Ok;
            bool isAnon = false;
            // On success the cached config is cleared before the account switches to signed out.
            if (hasSignedOut)
            {
                await UserConfig.ClearCache();
                await Account.SwitchToSignedOutAsync();

                return new AuthResult(AuthStatus.Ok);
            }

            return (isAnon && requirement == AccountStateRequirement.SilentSignIn) ||
                   (hasSignedOut && requirement == AccountStateRequirement.SignedOut) ?
                   new AuthResult(AuthStatus.Ok) :
                   new AuthResult(AuthStatus.Fail, "signout_fail");
        }

        public override Task OnSwitchedToAsync(ISignInState previousState)
        {
            // Entering this state announces the change to account listeners.
            Account.FireStateChangedEvent();

            return TaskUtility.NoOperation();
        }

        /// <summary>
        /// Guards only the start of _tokenCheckTask.
        /// </summary>
        private object _tokenCheckLock = new object();
    }
}
