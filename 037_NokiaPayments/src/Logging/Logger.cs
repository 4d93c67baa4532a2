/*
 * Routes library logging through a replaceable ILogger. The static Logger forwards each level to
 * Instance, which starts as a NullLogger that discards every message, so nothing is written until
 * a host assigns its own logger.
 */
namespace Nokia.Payments.Logging
{
    internal static class Logger
    {
        static Logger()
        {
            Instance = new NullLogger();
        }

        /// <summary>
        /// Assigning this redirects all later calls from every class that logs through Logger.
        /// </summary>
        internal static ILogger Instance { get; set; }

        internal static void Error(object caller, string message, params object[] args)
        {
            Instance.Error(caller, message, args);
        }

        internal static void Warning(object caller, string message, params object[] args)
        {
            Instance.Warning(caller, message, args);
        }

        internal static void Info(object caller, string message, params object[] args)
        {
            Instance.Info(caller, message, args);
        }

        internal static void Debug(object caller, string message, params object[] args)
        {
            Instance.Debug(caller, message, args);
        }
    }

    /// <summary>
    /// Ignores the caller, the format string and the arguments, so no message formatting takes
    /// place.
    /// </summary>
    internal sealed class NullLogger : ILogger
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
    }
}
