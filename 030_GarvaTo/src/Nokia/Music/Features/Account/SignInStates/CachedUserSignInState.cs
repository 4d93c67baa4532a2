using System.Threading.Tasks;
using Nokia.Music.Features.Utilities.Logging;

namespace Nokia.Music.Features.Account.SignInStates
{
    // Represents an account for cached user (anonymous user whose sign in details have been cached to the device).
    internal sealed class CachedUserSignInState : BaseSignInState
    {
        public override AccountState AccountState
        {
            get { return AccountState.Cached; }
        }

        public override Task OnSwitchedFromAsync(ISignInState nextState)
        {
            return TaskUtility.NoOperation();
        }

        public override Task OnSwitchedToAsync(ISignInState previousState)
        {
            return TaskUtility.NoOperation();
        }

        /// <summary>
        /// Moving on from a cached user always means an interactive SSO sign-in for whatever was
        /// required.
        /// </summary>
        protected override Task<AuthResult> MoveToState(AccountStateRequirement requirement)
        {
            // on a non-silent switch from cached user state, perform an SSO sign in
            Logger.Debug(this, "Non-silent switch from CachedUserSignInState");
            return SignInSsoAsync(requirement);
        }

        /// <summary>
        /// Never fulfils anything itself, so every operation goes through MoveToState.
        /// </summary>
        protected override bool CanCurrentStateFulfill(AccountStateRequirement requirement)
        {
            // we have upgraded to SSO so want to refresh token for SSO account as if you were signed in normally
            return false;
        }
    }
}
