using System;

namespace Nokia.Dormevo.Sdk.Interface
{
    /// <summary>
    /// This exception gets thrown when there is insufficient disk space.
    /// </summary>
    public class DormevoInsufficientDiskSpaceException : System.Exception
    {
        /// <summary>
        /// Create a default Exception
        /// </summary>
        public DormevoInsufficientDiskSpaceException() : base("DormevoInsufficientDiskSpaceException") { }

        /// <summary>
        /// Create an exception specifying the Message
        /// </summary>
        /// <param name="message"> message to be printed as string</param>
        public DormevoInsufficientDiskSpaceException(string message) : base(message) { }

    }
}
