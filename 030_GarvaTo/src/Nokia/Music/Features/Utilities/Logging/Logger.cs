using System.Diagnostics;

namespace Nokia.Music.Features.Utilities.Logging
{
    /// <summary>
    /// The feature layer's log: every call goes to <see cref="LoggerInstance"/>, which the app
    /// sets up; until then a <see cref="DefaultLogger"/> drops the lines.
    /// </summary>
    [CoverageExclude]
    public static class Logger
    {
        static Logger()
        {
            LoggerInstance = new DefaultLogger();
        }

        public static ILogger LoggerInstance { get; set; }

        /// <summary>
        /// Gets the current logger for component-style logging (<c>WriteLog</c>, <c>WriteException</c>).
        /// </summary>
        public static ILogger Instance
        {
            get { return LoggerInstance; }
        }

        public static void Close()
        {
            LoggerInstance.Close();
        }

        /// <summary>
        /// Diagnostic lines are only logged by DEBUG builds.
        /// </summary>
        [Conditional("DEBUG")]
        public static void Diagnostic(object caller, string line, params object[] args)
        {
            LoggerInstance.Diagnostic(caller, line, args);
        }

        public static void Debug(object caller, string line, params object[] args)
        {
            LoggerInstance.Debug(caller, line, args);
        }

        public static void Info(object caller, string line, params object[] args)
        {
            LoggerInstance.Info(caller, line, args);
        }

        public static void Warning(object caller, string line, params object[] args)
        {
            LoggerInstance.Warning(caller, line, args);
        }

        public static void Error(object caller, string line, params object[] args)
        {
            LoggerInstance.Error(caller, line, args);
        }

        public static void Critical(object caller, string line, params object[] args)
        {
            LoggerInstance.Critical(caller, line, args);
        }

        public static void CreateDefaultLogger(LogFormatDelegate logFormatDelegate = null)
        {
            LoggerInstance = new DefaultLogger();
        }
    }
}
