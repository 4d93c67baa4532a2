/*
 * Models the anonymous account: it fulfils only Anonymous or SignedOut requirements directly, and
 * any other requirement triggers an SSO sign-in. On being switched to, it snapshots the current
 * anon user id and bearer token, and a successful token refresh takes the snapshot again. When it
 * is left for an SsoSignInState, that snapshot is merged into the account's new token through the
 * music client, and the stored anon user is cleared. OnSwitchedToAsync must run before the switch
 * away, or the merge reads unset fields.
 */
using System;
using System.Threading.Tasks;
using Nokia.Music.Features.ClientSpecific;
using Nokia.Music.Features.Utilities.Logging;
using Nokia.Music.Private;
using Nokia.Music.Private.Types.AnonAccount;

namespace Nokia.Music.Features.Account.SignInStates
{
    internal sealed class AnonSignInState : BaseSignInState
    {
        private string _originalAnonUserId;
        private string _originalBearerAccountToken;

        public override AccountState AccountState
        {
            get { return AccountState.Anonymous; }
        }

        public override async Task OnSwitchedFromAsync(ISignInState nextState)
        {
            await MergeAccountsAsync(nextState);
        }

        public override Task OnSwitchedToAsync(ISignInState previousState)
        {
            // The snapshot is needed because, by the time the merge runs, Account already carries
            // the SSO user's token, which becomes the merge target.
            _originalAnonUserId = Account.Id;
            _originalBearerAccountToken = Account.Token.BearerToken;

            return TaskUtility.NoOperation();
        }

        protected override async Task<AuthResult> MoveToState(AccountStateRequirement requirement)
        {
            Logger.Debug(this, "Op requires {0} so try promote to SSO", requirement);
            return await SignInSsoAsync(requirement);
        }

        protected override bool CanCurrentStateFulfill(AccountStateRequirement requirement)
        {
            return requirement == AccountStateRequirement.Anonymous || requirement == AccountStateRequirement.SignedOut;
        }

        protected override async Task<AuthResult> RefreshTokenIfNecessary(AccountStateRequirement requirement)
        {
            // If the token is not near expiry, the method skips the network call and reports Ok.
            if (Account.Token.IsAboutToExpire)
            {
                Logger.Info(this, "Token is about to expire: {0} - Refreshing", Account.Token.Expiry.ToString("yyyyMMddHHmmss"));

                var anonUserRequestParameters = DeviceDetails.ToAnonAccountParams();
                anonUserRequestParameters.RefreshToken = Account.Token.RefreshToken;
                IAccountInfo anonAccount = await AnonAccountModel.GetAnonUserDetailsAsync(anonUserRequestParameters);

                if (anonAccount != null)
                {
                    Account.ConfigureUser(anonAccount.Id, anonAccount.Token);
                    // The snapshot is taken again so that a later merge uses the refreshed id and
                    // token rather than stale ones.
                    _originalAnonUserId = Account.Id;
                    _originalBearerAccountToken = Account.Token.BearerToken;
                    return new AuthResult(AuthStatus.Ok, null);
                }
                // A null result means the refresh failed, so the account drops to signed-out and
                // the failure is reported with code "anon_refresh_fail".
                await Account.SwitchToSignedOutAsync();
                return new AuthResult(AuthStatus.Fail, "anon_refresh_fail");
            }
            return new AuthResult(AuthStatus.Ok, null);
        }

        /// <summary>
        /// If the anon account transitions into an SsoSignInState merge the anon session into the SSO one.
        /// </summary>
        /// <param name="nextState">The Account being switched to.</param>
        /// <returns>An awaitable Task.</returns>
        private async Task MergeAccountsAsync(ISignInState nextState)
        {
            // Any other next state merges nothing and leaves the stored anon user in place.
            if (nextState is SsoSignInState)
            {
                Logger.Debug(this, "Merging from: Id: {0} to Id:{1}", _originalAnonUserId, this.Account.Id);

                await MusicClient.MergeAccountAsync(_originalAnonUserId.ToString(), _originalBearerAccountToken, Account.Token.BearerToken);
                // The stored anon user is cleared only after the merge call completes, so an
                // exception from the merge leaves it intact.
                await AnonAccountModel.ClearAnonUserAsync();
            }
        }
    }
}
