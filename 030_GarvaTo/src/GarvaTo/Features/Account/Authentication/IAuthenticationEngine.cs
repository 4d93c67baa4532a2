/*
 * Sign-in contract: interactive or silent authentication, token refresh and sign-out, plus events
 * for web flow start, its finish status and a chosen native provider. WebFlowStartPoint can only
 * be set.
 */
using System;
using System.Threading.Tasks;
using GarvaTo.Features.UserHistory.Schema;

namespace GarvaTo.Features.Account.Authentication
{
    public interface IAuthenticationEngine
    {
        event Action AuthenticationStarting;
        event Action<NavigationControl> NativeSigninChosen;
        event Action<AuthStatus> AuthenticationFinished;
        AuthenticationStartPoint WebFlowStartPoint { set; }
        Task<AuthResult> AuthenticateAsync(bool silent);
        Task<AuthResult> CheckTokenRefreshAsync(string userId, OAuthToken token);
        Task<AuthResult> SignOutAsync();
    }
}
