/*
 * A do-nothing ILogger that Logger installs as LoggerInstance in its static constructor, so Logger
 * calls have a target until another logger is set.
 */
namespace Nokia.Utilities.Logging
{
    /// <summary>
    /// Default logger that does not write any logs.
    /// </summary>
    public class DefaultLogger : ILogger
    {
        public void Close()
        {
            // Nop
        }

        public void Debug(object caller, string message, params object[] args)
        {
            // Nop
        }

        public void Error(object caller, string message, params object[] args)
        {
            // Nop
        }

        /// <summary>
        /// Returning null means Logger.SaveToFile writes nothing to its stream, sees a length of
        /// zero and returns without saving a file.
        /// </summary>
        public string GetContent()
        {
            return null;
        }

        public string GetContent(int maxLines)
        {
            return null;
        }

        public void Info(object caller, string message, params object[] args)
        {
            // Nop
        }

        public void Warning(object caller, string message, params object[] args)
        {
            // Nop
        }
    }
}
