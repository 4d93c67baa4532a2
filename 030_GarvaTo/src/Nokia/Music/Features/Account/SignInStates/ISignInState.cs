/*
 * One account state: it reports its AccountState, is notified when the account switches to it or
 * away from it, and handles requests to reach a required state.
 */
using Nokia.Music.Features.Player;
using System.Threading.Tasks;

namespace Nokia.Music.Features.Account.SignInStates
{
    public interface ISignInState
    {
        AccountState AccountState { get; }

        Task OnSwitchedFromAsync(ISignInState newAccountState);

        Task OnSwitchedToAsync(ISignInState previousState);

        Task<AuthResult> ToStateAsync(AccountStateRequirement requirement);
    }
}
