namespace Nokia.Media.AudioAgent.Core.Models.Logging
{
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;

    /// <summary>
    /// The client logger; sync and async forms take the same arguments.
    /// </summary>
    public interface IMusicClientLogger
    {
        /// <summary>
        /// Logs the specified exception.
        /// </summary>
        /// <param name="ex">The Exception to log</param>
        /// <param name="category">The category of exception.</param>
        /// <param name="otherInfoItems">Key Value pairs of other data to associate with the log.</param>
        void Log(Exception ex, ClientLogCategory category, bool fatal = false, params KeyValuePair<string, string>[] otherInfoItems);

        /// <summary>
        /// Logs the specified exception asynchronously.
        /// </summary>
        /// <param name="ex">The exception.</param>
        /// <param name="category">The category of issue being logged.</param>
        /// <param name="otherInfoItems">Key Value pairs of other data to associate with the log.</param>
        /// <returns>a task that represents the asynchronous logging operation.</returns>
        Task LogAsync(Exception ex, ClientLogCategory category, bool fatal = false, params KeyValuePair<string, string>[] otherInfoItems);

        /// <summary>
        /// Logs the trace information.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="category">The category of information.</param>
        /// <param name="stackTrace">The stack trace.</param>
        /// <param name="otherInfoItems">Key Value pairs of other data to associate with the log.</param>
        void LogInfo(
            string message,
            ClientLogCategory category,
            string stackTrace = "",
            params KeyValuePair<string, string>[] otherInfoItems);

        /// <summary>
        /// Logs the trace information asynchronously.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="category">The category of information.</param>
        /// <param name="stackTrace">The stack trace.</param>
        /// <param name="otherInfoItems">Key Value pairs of other data to associate with the log.</param>
        /// <returns>a task that represents the asynchronous operation</returns>
        Task LogInfoAsync(
            string message,
            ClientLogCategory category,
            string stackTrace = "",
            params KeyValuePair<string, string>[] otherInfoItems);
    }
}
