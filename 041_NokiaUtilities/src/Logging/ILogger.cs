namespace Nokia.Utilities.Logging
{
    /// <summary>
    /// Represents a logger.
    /// </summary>
    public interface ILogger
    {
        /// <summary>
        /// Closes the log file
        /// </summary>
        void Close();

        /// <summary>
        /// Writes a message to the log file with DEBUG level.
        /// </summary>
        /// <param name="caller">Represents the caller of the log</param>
        /// <param name="message">Messsage to be logged</param>
        /// <param name="args">Optional arguments to the message</param>
        void Debug(object caller, string message, params object[] args);

        /// <summary>
        /// Writes a message to the log file with ERROR level.
        /// </summary>
        /// <param name="caller">Represents the caller of the log</param>
        /// <param name="message">Messsage to be logged</param>
        /// <param name="args">Optional arguments to the message</param>
        void Error(object caller, string message, params object[] args);

        /// <summary>
        /// Returns all or a specified number of lines from the log file.
        /// </summary>
        /// <param name="maxLines">max number of lines to return, 0 for all.</param>
        /// <returns>string containing all or the specified number of lines.</returns>
        string GetContent(int maxLines);

        /// <summary>
        /// Returns all lines from the log file.
        /// </summary>
        /// <returns>string containing all the contents of the file.</returns>
        string GetContent();

        /// <summary>
        /// Writes a message to the log file with INFO level.
        /// </summary>
        /// <param name="caller">Represents the caller of the log</param>
        /// <param name="message">Messsage to be logged</param>
        /// <param name="args">Optional arguments to the message</param>
        void Info(object caller, string message, params object[] args);

        /// <summary>
        /// Writes a message to the log file with WARNING level.
        /// </summary>
        /// <param name="caller">Represents the caller of the log</param>
        /// <param name="message">Messsage to be logged</param>
        /// <param name="args">Optional arguments to the message</param>
        void Warning(object caller, string message, params object[] args);
    }
}
