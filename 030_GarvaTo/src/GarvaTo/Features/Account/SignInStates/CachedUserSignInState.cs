/*
 * Represents an account known from cache but not yet authenticated. It meets no requirement by
 * itself, so every ToStateAsync call runs SSO sign-in, which is silent unless the requirement is
 * SignIn.
 */
using System.Threading.Tasks;

using GarvaTo.Features.Account.Authentication;
using GarvaTo.Features.Utilities.Logging;

namespace GarvaTo.Features.Account.SignInStates
{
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

        protected override Task<AuthResult> MoveToState(AccountStateRequirement requirement)
        {
            Logger.Debug(this, "Non-silent switch from CachedUserSignInState");
            return SignInSsoAsync(requirement);
        }

        protected override bool CanCurrentStateFulfill(AccountStateRequirement requirement)
        {
            // Always false, so ToStateAsync never takes the token-refresh path from this state.
            return false;
        }
    }
}
