/*
 * Holds the result of the broker's web sign-in step: a status, an authorization code that the
 * engine exchanges for a token when the status is Ok, and error text.
 */
using System;

namespace Nokia.Music.Features.Account.Authentication
{
    public sealed class AuthenticationResult
    {
        public AuthenticationResult(AuthStatus result, String code, String error)
        {
            Status = result;
            Code = code;
            Error = error;
        }

        public AuthStatus Status { get; private set; }
        public String Code { get; private set; }
        public String Error { get; private set; }
    }
}
