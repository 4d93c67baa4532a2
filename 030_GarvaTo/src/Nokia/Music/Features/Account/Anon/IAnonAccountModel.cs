/*
 * Contract for the anonymous account: read a cached anonymous user, fetch or refresh anonymous
 * user details, clear the user, and report whether anonymous use is blocked.
 */
using Nokia.Music.Private.Types.AnonAccount;
using System.Threading.Tasks;

namespace Nokia.Music.Features.Account.Anon
{
    public interface IAnonAccountModel
    {
        bool AnonymousUsageBlocked { get; }

        Task<IAccountInfo> TryGetCachedAnonymousUserAsync();

        Task<IAccountInfo> GetAnonUserDetailsAsync(AnonUserRequestParameters requestParameters, bool refreshOnly = false);

        Task ClearAnonUserAsync();
    }
}
