/*
 * Asks an account for anonymous state and reduces the result to a bool, treating an External
 * status as impossible on this path and throwing for it.
 */
using System;
using System.Threading.Tasks;

namespace GarvaTo.Features.Account
{
    public static class AccountExtensions
    {
        public static async Task<bool> EnsureAnonStateAsync(this IAccount account)
        {
            var response = await account.ToStateAsync(AccountStateRequirement.Anonymous);
            if (response.Status == AuthStatus.External)
            {
                throw new InvalidOperationException("Shouldn't be possible from the anonymous flow.");
            }

            return response.Status == AuthStatus.Ok;
        }
    }
}
