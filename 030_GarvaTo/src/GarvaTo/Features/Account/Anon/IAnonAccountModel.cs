/*
 * Contract for reading a cached anonymous user, fetching or refreshing anonymous user details,
 * clearing them, and reporting whether anonymous use is blocked.
 */
using System.Threading.Tasks;
using Nokia.Music.Private.Types.AnonAccount;

namespace GarvaTo.Features.Account.Anon
{
    public interface IAnonAccountModel
    {
        bool AnonymousUsageBlocked { get; }
        Task<IAccountInfo> TryGetCachedAnonymousUserAsync();
        Task<IAccountInfo> GetAnonUserDetailsAsync(AnonUserRequestParameters requestParameters, bool refreshOnly = false);
        Task ClearAnonUserAsync();
    }
}
