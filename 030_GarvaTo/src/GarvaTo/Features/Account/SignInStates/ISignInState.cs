/*
 * One account state: it reports its AccountState, is told when it is entered or left and which
 * state is on the other side, moves toward a requirement, and reports token refresh results.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;

namespace GarvaTo.Features.Account.SignInStates
{
    public interface ISignInState
    {
        event EventHandler<AuthResult> TokenRefreshStatusChanged;
        AccountState AccountState { get; }
        Task OnSwitchedFromAsync(ISignInState newAccountState);
        Task OnSwitchedToAsync(ISignInState previousState);
        Task<AuthResult> ToStateAsync(AccountStateRequirement requirement);
    }
}
