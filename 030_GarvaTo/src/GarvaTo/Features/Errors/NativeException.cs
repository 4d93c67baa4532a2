/*
 * Exception that carries a message and stack trace given as strings. Message and StackTrace return
 * them as given instead of the values captured by the runtime.
 */
using System;

namespace GarvaTo.Features.Errors
{
    public class NativeException : Exception
    {
        private readonly string _message;
        private readonly string _stackTrace;

        public NativeException(string message, string stackTrace)
        {
            _message = message;
            _stackTrace = stackTrace;
        }

        public override string StackTrace
        {
            get { return _stackTrace; }
        }

        public override string Message
        {
            get { return _message; }
        }
    }
}
