/*
 * Supplies data for authenticated request headers: an asynchronously fetched user token and user
 * id, a hash of given data, and token invalidation.
 */
using System.Threading.Tasks;

namespace Nokia.Music.Internal.Authorization
{
    public interface IAuthHeaderDataProvider : IUserIdProvider
    {
        Task<string> GetUserTokenAsync();

        string HashForTokenAuthentication(string data);

        Task InvalidateUserTokenAsync();
    }

    public interface IUserIdProvider
    {
        Task<string> GetUserIdAsync();
    }
}
