namespace Nokia.Noa.Sdk.Interface
{
    /// <summary>
    /// NoaException it is a class that wrap exception from noa sdk to easily catch exceptions on WPa and Windows platform or add the cause of the error.
    /// </summary>
    public class NoaException : System.Exception
    {
        /// <summary>
        /// Initializes a new instance of the NoaException class.
        /// </summary>
        public NoaException()
        {
        }

        /// <summary>
        /// Initializes a new instance of the NoaException class with a specified error message.
        /// </summary>
        /// <param name="message">The message that describes the error.</param>
        public NoaException(string message) : base(message)
        {
        }

        /// <summary>
        /// Initializes a new instance of the NoaException class with a specified error message and a 
        /// reference to the inner exception that is the cause of this exception.
        /// </summary>
        /// <param name="message">The error message that explains the reason for the exception.</param>
        /// <param name="inner">The exception that is the cause of the current exception.</param>
        public NoaException(string message, System.Exception inner)
            : base(message, inner)
        {
        }

        /// <summary>
        /// Initializes a new instance of the NoaException class with a specified error code.
        /// </summary>
        public NoaException(NoaError error)
            : base(error.ToString())
        {
            // Message here is derived from error.ToString(), so Message and ErrorCode name the
            // same code. ErrorCode is set only here and in the (error, message) constructor; the
            // other constructors leave it at the default value of NoaError.
            ErrorCode = error;
        }

        /// <summary>
        /// Initializes a new instance of the NoaException class with a specified error code and a
        /// specified error message.
        /// </summary>
        public NoaException(NoaError error, string message) : base(message)
        {
            // The message is used as given and need not mention the error, so handlers should
            // branch on ErrorCode rather than parse Message.
            ErrorCode = error;
        }

        /// <summary>
        /// Gets the error code if applicable. 
        /// </summary>
        public NoaError ErrorCode { get; private set; }
    }
}
