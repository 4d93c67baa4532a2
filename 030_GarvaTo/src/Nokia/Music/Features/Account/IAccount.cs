using Nokia.Music.Features.Account.Subscriptions;
using System.Threading.Tasks;

namespace Nokia.Music.Features.Account
{
    /// <summary>
    /// The user's account, with its sign-in state, subscriptions and state transitions.
    /// </summary>
    public interface IAccount : IAccountInfo
    {
        event System.Action<IAccountInfo> UserAccountUpdated;

        AccountState AccountState { get; }

        IUserSubscriptions UserSubscriptions { get; }

        /// <summary>
        /// Asks to move the account into the required state; the result reports how authentication
        /// went.
        /// </summary>
        Task<AuthResult> ToStateAsync(AccountStateRequirement stateRequirement);

        Task ResetAsync();

        /// <summary>
        /// Brings the account to its starting state (the stored user, else an anonymous one).
        /// </summary>
        Task InitialiseAsync();
    }
}
