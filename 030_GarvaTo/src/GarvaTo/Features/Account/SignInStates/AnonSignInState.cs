using System.Threading.Tasks;
using GarvaTo.Features.Account.Anon;
using GarvaTo.Features.Utilities.Logging;
using Nokia.Music.Private.Types.AnonAccount;

namespace GarvaTo.Features.Account.SignInStates
{
    /// <summary>
    /// The user is signed in anonymously (a device account). Operations that need more are met by
    /// signing in with the sign-in service; when that succeeds the anonymous account's history is
    /// merged into the signed-in one and the anonymous user is forgotten.
    /// </summary>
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
            // Snapshot taken when this state becomes current; the merge relies on it.
            _originalAnonUserId = Account.Id;
            _originalBearerAccountToken = Account.Token != null ? Account.Token.BearerToken : null;
            return TaskUtility.NoOperation();
        }

        protected override Task<AuthResult> MoveToState(AccountStateRequirement requirement)
        {
            Logger.Debug(this, "Op requires {0} so try promote to SSO", requirement);
            return SignInSsoAsync(requirement);
        }

        protected override bool CanCurrentStateFulfill(AccountStateRequirement requirement)
        {
            return requirement == AccountStateRequirement.Anonymous || requirement == AccountStateRequirement.SignedOut;
        }

        private async Task MergeAccountsAsync(ISignInState nextState)
        {
            // Only a move to the signed-in state merges; any other move leaves the anonymous
            // account as it is.
            if (nextState is SsoSignInState && _originalAnonUserId != null)
            {
                Logger.Debug(this, "Merging from: Id: {0} to Id:{1}", _originalAnonUserId, this.Account.Id);
                await MusicClient.MergeAccountAsync(_originalAnonUserId, _originalBearerAccountToken, Account.Token.BearerToken);
                // Cleared only after the merge completes, so the anonymous user is not lost if it
                // throws.
                await AnonAccountModel.ClearAnonUserAsync();
            }
        }
    }
}
