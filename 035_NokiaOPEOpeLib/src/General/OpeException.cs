using System;
using Nokia.OPE.OpeLib.Utilities;

namespace Nokia.OPE.OpeLib.General
{
    /// <summary>
    /// This is the class implementation for the OpeException which is used throughout 
    /// OpeLib. This extends the base Exception class with some additional logging 
    /// functionality.
    /// </summary>
    public class OpeException : Exception
    {
        /// <summary>
        /// Constructor for the OpeException class. Sets the exception message.
        /// </summary>
        /// <param name="message">Exception description</param>
        public OpeException(String message)
            : base(message)
        {
            // Every OpeException writes a log entry while it is being constructed, even one that
            // is caught later. Building an OpeException also requires a working Logger instance.
            Logger.GetInstance().AddEntry("An exception occurred: " + message, Constants.LoggerPathOpeException);
        }
    }
}
