/*
 * Implements the authentication broker without doing any sign-in: AuthenticateAsync completes at
 * once with Fail and null values, and handlers added to NativeSignInStarted are dropped.
 */
using System;
using System.Threading.Tasks;

namespace GarvaTo.Features.Account.Authentication
{
    public sealed class BackgroundAuthenticationBroker : IAuthenticationBroker
    {
        public event EventHandler<NativeSignInProvider> NativeSignInStarted { add { } remove { } }

        public Task<AuthenticationResult> AuthenticateAsync(string startUrl, string endurl)
        {
            return Task.FromResult(new AuthenticationResult(AuthStatus.Fail, null, null));
        }
    }
}
