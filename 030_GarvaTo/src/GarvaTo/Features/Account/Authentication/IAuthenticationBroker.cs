/*
 * Runs sign-in from a start URL to an end URL and reports native provider sign-ins as they start.
 */
using System;
using System.Threading.Tasks;

namespace GarvaTo.Features.Account.Authentication
{
    public interface IAuthenticationBroker
    {
        Task<AuthenticationResult> AuthenticateAsync(string startUrl, string endurl);
        event EventHandler<NativeSignInProvider> NativeSignInStarted;
    }
}
