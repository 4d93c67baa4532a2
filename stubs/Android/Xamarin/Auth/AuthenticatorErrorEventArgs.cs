// Stand-in for Xamarin.Auth's AuthenticatorErrorEventArgs.
using System;

namespace Xamarin.Auth
{
    public class AuthenticatorErrorEventArgs : EventArgs
    {
        public AuthenticatorErrorEventArgs(string message)
        {
            Message = message;
        }

        public AuthenticatorErrorEventArgs(Exception exception)
        {
            Exception = exception;
            Message = exception?.Message;
        }

        public string Message { get; private set; }

        public Exception Exception { get; private set; }
    }
}
