namespace Nokia.Entertainment.Music.Client.Models.Errors
{
    /// <summary>
    /// Levelled log sink: each call takes the caller (an object, or its name as a string), a
    /// format string and its arguments.
    /// </summary>
    public interface ILogger
    {
        void Error(object caller, string message, params object[] args);

        void Warning(object caller, string message, params object[] args);

        void Info(object caller, string message, params object[] args);

        void Debug(object caller, string message, params object[] args);

        void Close();
    }
}
