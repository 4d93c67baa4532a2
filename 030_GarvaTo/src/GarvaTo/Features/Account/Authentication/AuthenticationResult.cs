/*
 * An AuthResult that also carries the authorization code from a broker, which the engine exchanges
 * for a token.
 */
namespace GarvaTo.Features.Account.Authentication
{
    public sealed class AuthenticationResult : AuthResult
    {
        public AuthenticationResult(AuthStatus result, string code, string error) : base (result, error)
        {
            Code = code;
        }

        public string Code { get; private set; }
    }
}
