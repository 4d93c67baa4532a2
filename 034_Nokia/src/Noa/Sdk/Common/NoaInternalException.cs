using Nokia.Noa.Sdk.Utilities;
using System;
namespace Nokia.Noa.Sdk.Common
{
    /// <summary>
    ///     Exception class for errors occurred inside the SDK. These exceptions are internal to the SDK and will be
    ///     wrapped up with <see cref="NoaException" /> before propagating them out of the SDK.
    /// </summary>
    internal class NoaInternalException : Exception
    {
        /// <summary>
        /// Set only by the constructor, so the code stays fixed for the life of the exception.
        /// </summary>
        private NoaErrorPrivate _error;

        /// <summary>
        ///     Initializes a new instance of the <see cref="NoaInternalException" /> class.
        /// </summary>
        /// <param name="error">The information about the error type that occured.</param>
        /// <param name="message">The message delivered with the exception.</param>
        /// <param name="innerException">Reference to the inner expcetion.</param>
        internal NoaInternalException(NoaErrorPrivate error, string message = null, Exception innerException = null) : base(message, innerException)
        {
            // Kept separately from the message so callers can branch on the error code when
            // wrapping this into the public exception; message and inner exception default to
            // null.
            _error = error;
        }

        /// <summary>
        ///     Information about the error type that occured.
        /// </summary>
        internal NoaErrorPrivate Error
        {
            get
            {
                return _error;
            }
        }
    }
}
