/*
 * The current account: its state, a request to reach a required state, a reset, and events for
 * token refresh failure and account updates.
 */
using System;
using System.Threading.Tasks;
using GarvaTo.Features.Analytics;

namespace GarvaTo.Features.Account
{
    public interface IAccount : IAccountInfo
    {
        event EventHandler TokenRefreshFailed;
        event Action<IAccountInfo> UserAccountUpdated;
        AccountState AccountState { get; }
        Task<AuthResult> ToStateAsync(AccountStateRequirement stateRequirement);
        Task ResetAsync();
    }
}
