/*
 * Authentication engine contract: events signal that authentication is starting and that it
 * finished with an AuthStatus. It exposes the user id, territory and token, and offers silent or
 * interactive sign-in, token refresh checks and sign-out.
 */
using Nokia.Music.Features.Player;
using System.Threading.Tasks;

namespace Nokia.Music.Features.Account.Authentication
{
    public interface IAuthenticationEngine
    {
        event System.Action AuthenticationStarting;
        event System.Action<AuthStatus> AuthenticationFinished;

        string Id { get; }

        string Territory { get; }

        OAuthToken Token { get; }

        /// <summary>
        /// This property is write-only; it sets where the web flow opens.
        /// </summary>
        AuthenticationStartPoint WebFlowStartPoint { set; }

        Task<AuthResult> AuthenticateAsync(bool silent);

        Task<AuthResult> CheckTokenRefreshAsync();

        Task<AuthResult> SignOutAsync();
    }
}
