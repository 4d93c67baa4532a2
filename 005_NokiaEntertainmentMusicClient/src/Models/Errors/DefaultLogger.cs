/*
 * Discards all logging, because every ILogger method, Close included, has an empty body; the
 * arguments are never formatted.
 */
namespace Nokia.Entertainment.Music.Client.Models.Errors
{
    public class DefaultLogger : ILogger
    {
        public void Error(object caller, string message, params object[] args)
        {
        }

        public void Warning(object caller, string message, params object[] args)
        {
        }

        public void Info(object caller, string message, params object[] args)
        {
        }

        public void Debug(object caller, string message, params object[] args)
        {
        }

        public void Close()
        {
        }
    }
}
