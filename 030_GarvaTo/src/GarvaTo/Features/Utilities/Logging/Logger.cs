/*
 * Static logging facade: each level method forwards to whichever ILogger is in LoggerInstance.
 * LoggerInstance starts as a discarding DefaultLogger and can be replaced at any time, by
 * assignment or by CreateDefaultLogger. Every call therefore goes to the logger installed at the
 * moment of that call.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using Nokia.Music.Private.Settings;

namespace GarvaTo.Features.Utilities.Logging
{
    [CoverageExclude]
    public sealed class Logger
    {
        /// <summary>
        /// Runs before any static member is used, so LoggerInstance is not null unless a caller
        /// assigns null to it.
        /// </summary>
        static Logger()
        {
            LoggerInstance = new DefaultLogger();
        }

        public static bool SendToXamarin { get; set; }

        public static ILogger LoggerInstance { get; set; }

        public static void Close()
        {
            LoggerInstance.Close();
        }

        /// <summary>
        /// The compiler removes calls to Diagnostic when DEBUG is not defined, so in such builds
        /// their arguments are not even evaluated.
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

        public static void Error(object caller, string line, params object[] args)
        {
            LoggerInstance.Error(caller, line, args);
        }

        public static void Info(object caller, string line, params object[] args)
        {
            LoggerInstance.Info(caller, line, args);
        }

        public static void Critical(object caller, string line, params object[] args)
        {
            LoggerInstance.Critical(caller, line, args);
        }

        /// <summary>
        /// The three Performance methods write at Diagnostic level but carry no Conditional
        /// attribute, so unlike Diagnostic they stay in every build.
        /// </summary>
        public static void PerformanceStart(object caller, string line, params object[] args)
        {
            LoggerInstance.Diagnostic(caller, line, args);
        }

        public static void PerformanceMidpoint(object caller, string line, params object[] args)
        {
            LoggerInstance.Diagnostic(caller, line, args);
        }

        public static void PerformanceEnd(object caller, string line, params object[] args)
        {
            LoggerInstance.Diagnostic(caller, line, args);
        }

        /// <summary>
        /// Calls are kept only in builds that define DEBUG or LOGGING_ENABLED, and in those builds
        /// this method throws NotSupportedException.
        /// </summary>
        [Conditional("DEBUG"), Conditional("LOGGING_ENABLED")]
        public static void SaveToFile(string filename)
        {
            throw new NotSupportedException();
        }

        public static void Warning(object caller, string line, params object[] args)
        {
            LoggerInstance.Warning(caller, line, args);
        }

        /// <summary>
        /// Formats only when arguments are given, so a line containing braces passes through
        /// unchanged when args is null or empty.
        /// </summary>
        private static string GetMessage(string line, params object[] args)
        {
            if (args != null && args.Length > 0)
            {
                line = string.Format(CultureInfo.InvariantCulture, line, args);
            }
            return line;
        }

        private static string GetCaller(object caller)
        {
            return (caller is string) ? (string)caller : caller.GetType().Name;
        }

        public static void CreateDefaultLogger(LogFormatDelegate logFormatDelegate = null)
        {
            LoggerInstance = new DefaultLogger();
        }
    }
}
