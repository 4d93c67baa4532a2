namespace Nokia.Music.Features.Extensions
{
    using System;

    /// <summary>
    /// Text of exceptions for logs.
    /// </summary>
    public static class ExceptionExtensions
    {
        /// <summary>
        /// Gets the full description of the exception: type, message, stack trace and inner
        /// exceptions.
        /// </summary>
        public static string ToLongString(this Exception exception)
        {
            return exception == null ? string.Empty : exception.ToString();
        }
    }
}
