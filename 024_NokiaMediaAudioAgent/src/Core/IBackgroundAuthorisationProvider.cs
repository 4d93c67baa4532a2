/*
 * Joins the auth-header and user-id provider interfaces and adds a token refresh check for online
 * or offline playback.
 */
using System.Threading.Tasks;
using Nokia.Music.Internal.Authorization;

namespace Nokia.Media.AudioAgent.Core
{
    public interface IBackgroundAuthorisationProvider : IAuthHeaderDataProvider, IUserIdProvider
    {
        Task CheckTokenRefresh(bool isOnlinePlayback);
    }
}
