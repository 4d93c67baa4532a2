using System;

namespace Nokia.Dormevo.Sdk.Interface
{
    /// <summary>
    /// This exception gets thrown when an API is called where the Authentication Session is invalid
    /// </summary>
    public class DormeVoInvalidAuthenticationSessionException : System.Exception
    {
        /// <summary>
        /// Create a default Exception
        /// </summary>
        public DormeVoInvalidAuthenticationSessionException() : base("DormeVoInvalidAuthenticationSessionException") { }

        /// <summary>
        /// Create an exception specifying the Message
        /// </summary>
        /// <param name="message"> message to be printed as string</param>
        public DormeVoInvalidAuthenticationSessionException(string message) : base(message) { }
    }
}
