using System;

namespace Nokia.Dormevo.Sdk.Interface
{
    /// <summary>
    /// This exception gets thrown when disk access is denied.
    /// </summary>
    public class DormevoDiskAccessDeniedException : System.Exception
    {
        /// <summary>
        /// Create a default Exception
        /// </summary>
        public DormevoDiskAccessDeniedException() : base("DormevoDiscAccessDeniedException") { }

        /// <summary>
        /// Create an exception specifying the Message
        /// </summary>
        /// <param name="message"> message to be printed as string</param>
        public DormevoDiskAccessDeniedException(string message) : base(message) { }
    }
}
