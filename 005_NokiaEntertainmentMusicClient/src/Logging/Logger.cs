namespace Nokia.Entertainment.Music.Client.Logging
{
    using Nokia.Entertainment.Music.Client.Models.Errors;

    /// <summary>
    /// The app's log: every call goes to <see cref="LoggerInstance"/>, which App sets to a file
    /// logger at start; until then a <see cref="DefaultLogger"/> drops the lines.
    /// </summary>
    public static class Logger
    {
        private static ILogger _loggerInstance = new DefaultLogger();

        /// <summary>
        /// Setting null goes back to the logger that drops every line.
        /// </summary>
        public static ILogger LoggerInstance
        {
            get { return _loggerInstance; }
            set { _loggerInstance = value ?? new DefaultLogger(); }
        }

        public static void Error(object caller, string message, params object[] args)
        {
            _loggerInstance.Error(caller, message, args);
        }

        public static void Warning(object caller, string message, params object[] args)
        {
            _loggerInstance.Warning(caller, message, args);
        }

        public static void Info(object caller, string message, params object[] args)
        {
            _loggerInstance.Info(caller, message, args);
        }

        public static void Debug(object caller, string message, params object[] args)
        {
            _loggerInstance.Debug(caller, message, args);
        }

        public static void Close()
        {
            _loggerInstance.Close();
        }
    }
}
