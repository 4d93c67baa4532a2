namespace Nokia.Utilities.Exceptions
{
    using System;

    /// <summary>
    /// Exception log writer interface
    /// </summary>
    public interface IExceptionLog
    {
        /// <summary>
        /// Logs an exception
        /// </summary>
        /// <param name="ex">the exception instance</param>
        /// <param name="exceptionDateTime">DateTime of the exception</param>
        void LogException(Exception ex, DateTime? exceptionDateTime = null);
    }
}
