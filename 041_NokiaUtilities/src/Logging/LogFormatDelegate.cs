namespace Nokia.Utilities.Logging
{
    /// <summary>
    /// Log Format Delegate
    /// </summary>
    /// <param name="level">LogLevel value</param>
    /// <param name="callerName">callerName value</param>
    /// <param name="message">message value</param>
    /// <param name="args">args value</param>
    /// <returns>String value</returns>
    public delegate string LogFormatDelegate(LogLevel level, string callerName, string message, params object[] args);
}
