using Nokia.Music.Private.Settings;

namespace Nokia.Music.Features.Utilities.Logging
{
    /// <summary>
    /// Levelled logger. Each method takes the caller object along with a format string and its
    /// arguments. LogLevel can be checked before building costly messages, and after Close no
    /// further messages are logged.
    /// </summary>
    public interface ILogger : IClientLogger
    {
        /// <summary>
        /// This property holds the current logging level previously set. Mostly used to determine if
        /// we want certain content to be logged.
        /// </summary>
        LogLevel LogLevel { get; }

        /// <summary>
        /// This function is used to close the logger adapter and will no longer be able to log messages.
        /// </summary>
        void Close();

        /// <summary>
        /// This function is used to log items with diagnostic/verbose flag
        /// </summary>
        /// <param name="caller">The class which is calling the logger</param>
        /// <param name="message">Message string for this log entry</param>
        /// <param name="args">Optional array for parameterized messages</param>
        void Diagnostic(object caller, string message, params object[] args);

        /// <summary>
        /// This function is used to log items with debug flag
        /// </summary>
        /// <param name="caller">The class which is calling the logger</param>
        /// <param name="message">Message string for this log entry</param>
        /// <param name="args">Optional array for parameterized messages</param>
        void Debug(object caller, string message, params object[] args);

        /// <summary>
        /// This function is used to log items with info flag
        /// </summary>
        /// <param name="caller">The class which is calling the logger</param>
        /// <param name="message">Message string for this log entry</param>
        /// <param name="args">Optional array for parameterized messages</param>
        void Info(object caller, string message, params object[] args);

        /// <summary>
        /// This function is used to log items with critical errors flag
        /// </summary>
        /// <param name="caller">The class which is calling the logger</param>
        /// <param name="message">Message string for this log entry</param>
        /// <param name="args">Optional array for parameterized messages</param>
        void Critical(object caller, string message, params object[] args);

        /// <summary>
        /// This function is used to log items with warning flag
        /// </summary>
        /// <param name="caller">The class which is calling the logger</param>
        /// <param name="message">Message string for this log entry</param>
        /// <param name="args">Optional array for parameterized messages</param>
        void Warning(object caller, string message, params object[] args);

        /// <summary>
        /// This function is used to log items with error flag
        /// </summary>
        /// <param name="caller">The class which is calling the logger</param>
        /// <param name="message">Message string for this log entry</param>
        /// <param name="args">Optional array for parameterized messages</param>
        void Error(object caller, string message, params object[] args);

        /// <summary>
        /// This function is used to get logger content, with maximum number of lines to return,
        /// starts from the end of the list(LIFO).
        /// </summary>
        /// <param name="maxLines">Maximum number of lines to be return by this function.</param>
        /// <returns>A string containing the log entries</returns>
        string GetContent(int maxLines);

        /// <summary>
        /// This function is used to get the logger content.
        /// </summary>
        /// <returns>A string containing the log entries</returns>
        string GetContent();
    }

    /// <summary>
    /// The delegate turns a level, a caller name, a message and its arguments into one formatted
    /// log line.
    /// </summary>
    [CoverageExclude]
    public delegate string LogFormatDelegate(LogLevel level, string callerName, string message, params object[] args);

    /// <summary>
    /// The members are ordered from least to most verbose. None is 0 and All is the highest, so a
    /// message is expected to go out when its level is at or below the configured LogLevel.
    /// Reordering the members would change which messages pass that comparison.
    /// </summary>
    public enum LogLevel
    {
        None,
        Critical,
        Error,
        Warning,
        Info,
        Debug,
        Diagnostic,
        All
    }
}
