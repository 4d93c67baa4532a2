/*
 * Runs a web authentication from a start URL through to an end URL.
 */
using System.Threading.Tasks;

namespace Nokia.Music.Features.Account.Authentication
{
    public interface IAuthenticationBroker
    {
        Task<AuthenticationResult> AuthenticateAsync(string startUrl, string endurl);
    }
}
