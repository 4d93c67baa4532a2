using System.Threading.Tasks;
using Nokia.Music.Features.Account;
using Nokia.Music.Features.UserOperations;

// In the app's root namespace, so every model and view model that hands an operation to the account sees it.
namespace Nokia.Media.MusicClient
{
    /// <summary>
    /// Runs user operations through the account: the account is brought to the state the operation needs, then
    /// the operation's success or failure step runs.
    /// </summary>
    public static class AccountOperationExtensions
    {
        /// <returns>True when the account reached the state and the operation's success step ran.</returns>
        public static async Task<bool> ToStateAsync(this IAccount account, IUserOperation operation)
        {
            var result = await account.ToStateAsync(operation.AccountStateRequirement).ConfigureAwait(false);
            if (result != null && result.Status == AuthStatus.Ok)
            {
                await operation.WhenStateOkAsync(account).ConfigureAwait(false);
                return true;
            }

            await operation.WhenStateFailsAsync().ConfigureAwait(false);
            return false;
        }

        /// <summary>
        /// Takes a token the background agent refreshed for the account's user (same user, new token).
        /// </summary>
        public static void ExternalTokenRefresh(this IAccount account, OAuthToken token)
        {
            var settable = account as ISetAccount;
            if (settable != null && token != null)
            {
                settable.ConfigureUser(account.Id, token);
            }
        }

        /// <summary>
        /// Brings the account to a working state (the signed-in user, else an anonymous one).
        /// </summary>
        /// <returns>True when the account can call the music service.</returns>
        public static async Task<bool> ToStateAsync(this IAccount account)
        {
            var result = await account.ToStateAsync(AccountStateRequirement.Anonymous).ConfigureAwait(false);
            return result != null && result.Status == AuthStatus.Ok;
        }
    }
}
