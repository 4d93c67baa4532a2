using System;

namespace Nokia.Dormevo.Sdk.Interface
{
    /// <summary>
    /// This exception gets thrown when disk IO fails.
    /// </summary>
    public class DormeVoGenericDiskIOException : System.Exception
    {
        /// <summary>
        /// Create a default Exception
        /// </summary>
        public DormeVoGenericDiskIOException() : base("DormeVoGenericDiskIOException") { }

        /// <summary>
        /// Create an exception specifying the Message
        /// </summary>
        /// <param name="message"> message to be printed as string</param>
        public DormeVoGenericDiskIOException(string message) : base(message) { }
    }
}
