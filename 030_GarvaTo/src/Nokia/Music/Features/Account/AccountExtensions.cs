namespace Nokia.Music.Features.Account
{
    using System;
    using System.Threading.Tasks;

    /// <summary>
    /// Some helper methods on the account object to make it simpler to use.
    /// </summary>
    public static class AccountExtensions
    {
        /// <summary>
        /// Ensures the anonymous state.
        /// </summary>
        /// <param name="account">The account.</param>
        /// <returns>
        /// The result
        /// </returns>
        public static async Task<bool> EnsureAnonStateAsync(this IAccount account)
        {
            var result = await account.ToStateAsync(AccountStateRequirement.Anonymous);
            // External is the one status treated as impossible here; every other non-Ok status,
            // including Cancelled, just yields false.
            if (result.Status == AuthStatus.External)
            {
                // Shouldn't be possible from the anonymous flow.
                throw new InvalidOperationException("Shouldn't be possible from the anonymous flow.");
            }

            return result.Status == AuthStatus.Ok;
        }
    }
}
