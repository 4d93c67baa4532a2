using System;
using System.Diagnostics;
using System.Text;
using Nokia.Analytics.Internal.Data;
using Nokia.Analytics.Internal.Common;
using Nokia.Analytics.Internal.Platform;
using Nokia.Analytics.Internal.Storage;
using Nokia.Analytics.Internal.Storage.Private;
using Nokia.Analytics.Internal.Platform.Storage;


namespace Nokia.Analytics.Internal.Logging
{
    // A class for managing logging messages.
    // It has lots of programmability capabilities because logging is a key concern to be handled in this framework.
    internal class LoggingManager
    {
        #region Public Enumerations
        // Specifies the capture point.
        public enum CapturePoint
        {
            /// <summary>
            /// Each value is a character so CapturePointString can cast it back to a one-character
            /// marker in the log line.
            /// </summary>
            Entry = '+',
            Exit = '-',
            Internal = ' ',
            Exception = '*'
        }

        /// <summary>
        /// Seven fractional digits give 100-nanosecond ticks, e.g. 2014-03-05 09:07:01.1234567.
        /// </summary>
        public const string SendDataTimestampFormat = "yyyy-MM-dd HH:mm:ss.fffffff";
        // Specifies the log level.
        public enum LogLevel
        {
            /// <summary>
            /// Higher numbers mean higher severity.
            /// </summary>
            Critical = 3,
            Warning = 2,
            Info = 1
        }
        #endregion

        #region Private Members
        private const string METHOD_NAME_EXIT_FORMAT = "{0}   {1}";
        private const string METHOD_NAME_FORMAT = "{0}   {1} - {2}";
        private const string SPACING_SEPARATOR = " - ";
        private const string EMPTY_STRING = "";
        private const string RELEASE_BUILD_UNKNOWN_METHOD = "<release build - unknown method>";
        private const string SINGLE_DOT = ".";
        private const string PROPERTY_GET = "get_";
        private const string PROPERTY_POSTFIX_GET = "(G)";
        private const string PROPERTY_SET = "set_";
        private const string PROPERTY_POSTFIX_SET = "(S)";
        private const int BUFFER_LENGTH = 512;
        #endregion

        #region Private Static Fields
        private static object TheLock = new object();                                        // The global log lock
        /// <summary>
        /// Critical, Warning, Exception and Unknown are absent from this default set;
        /// IsCategoryEnabled only gates the InfoEntry, InfoExit and category Info paths, so
        /// Critical, Warn and Exception log regardless.
        /// </summary>
        private static LogCategory TheConfig = (LogCategory.APIInterface | LogCategory.TaskFramework |                   // The logging configuration                                                                                                                 
            LogCategory.WebRequests | LogCategory.WebOperations | LogCategory.OTAConfig |
            LogCategory.PrivacyLogic | LogCategory.PrivacyRegistry);
        #endregion

        #region Public Static Methods
        // Writes a blank line.
        [Conditional("DEBUG")]
        public static void WriteBlankLine()
        {
            DoWriteMessage(string.Empty);
        }

        // Writes a critical message.
        public static void Critical(string method, string format = EMPTY_STRING, params object[] parameters)
        {
            MethodCritical(LogCategory.Critical, CapturePoint.Internal, method, format, parameters);
        }

        // Writes a warning message.
        public static void Warn(string method, string format = EMPTY_STRING, params object[] parameters)
        {
            MethodWarn(LogCategory.Warning, CapturePoint.Internal, method, format, parameters);
        }

        // Writes a generic info message.
        [Conditional("DEBUG")]
        public static void Info(CapturePoint cp, string method, string format = EMPTY_STRING, params object[] parameters)
        {
            // Unknown is passed without an IsCategoryEnabled check, so this overload is never
            // filtered by the configuration.
            MethodInfo(LogCategory.Unknown, cp, method, format, parameters);
        }

        // Writes a category-specific method-entry info message.
        [Conditional("DEBUG")]
        public static void InfoEntry(LogCategory category, string method, string format = EMPTY_STRING, params object[] parameters)
        {
            bool shouldLogCategory = IsCategoryEnabled(category);
            if (shouldLogCategory)
            {
                MethodInfo(category, CapturePoint.Entry, method, format, parameters);
            }
        }

        // Writes a category-specific method-exit info message.
        [Conditional("DEBUG")]
        public static void InfoExit(LogCategory category, string method, string format = EMPTY_STRING, params object[] parameters)
        {
            bool shouldLogCategory = IsCategoryEnabled(category);
            if (shouldLogCategory)
            {
                MethodInfo(category, CapturePoint.Exit, method, format, parameters);
            }
        }

        // Writes a category-specific info message.
        [Conditional("DEBUG")]
        public static void Info(LogCategory category, string method, string format = EMPTY_STRING, params object[] parameters)
        {
            bool shouldLogCategory = IsCategoryEnabled(category);
            if (shouldLogCategory)
            {
                MethodInfo(category, CapturePoint.Internal, method, format, parameters);
            }
        }

        // Writes a critical exception.
        public static void Exception(string method, Exception ex)
        {
            // Passing a null parameter array makes MethodException append the exception text to
            // the format as-is instead of calling string.Format on it.
            Exception(method, ex, string.Empty, null);
        }

        // Writes a critical exception, with optional info.
        public static void Exception(string method, Exception ex, string format = EMPTY_STRING, params object[] parameters)
        {
            MethodException(LogCategory.Exception, ex, method, format, parameters);
        }

        // Forms used by the classes this library shares with Nokia.InAppAnalytics: they name no method,
        // and their first argument after the category is the format.
        [Conditional("DEBUG")]
        public static void Info(CapturePoint cp)
        {
            Info(cp, EMPTY_STRING);
        }

        public static void Exception(Exception ex)
        {
            Exception(EMPTY_STRING, ex);
        }

        public static void Critical(string format, object parameter, params object[] parameters)
        {
            MethodCritical(LogCategory.Critical, CapturePoint.Internal, EMPTY_STRING, format, Prepend(parameter, parameters));
        }

        [Conditional("DEBUG")]
        public static void InfoEntry(LogCategory category, string format, object parameter, params object[] parameters)
        {
            InfoEntry(category, EMPTY_STRING, format, Prepend(parameter, parameters));
        }

        [Conditional("DEBUG")]
        public static void InfoExit(LogCategory category, string format, object parameter, params object[] parameters)
        {
            InfoExit(category, EMPTY_STRING, format, Prepend(parameter, parameters));
        }

        private static object[] Prepend(object parameter, object[] parameters)
        {
            var all = new object[(parameters == null ? 0 : parameters.Length) + 1];
            all[0] = parameter;
            if (parameters != null)
            {
                parameters.CopyTo(all, 1);
            }
            return all;
        }

        // Sets the log configuration.
        public static void Configure(LogCategory config)
        {
            lock (TheLock)
            {
                // The lock makes the swap atomic with other writers, but IsCategoryEnabled reads
                // TheConfig without it.
                TheConfig = config;
            }
        }

        // Deletes the debug log.
        public static void DeleteDebugLog()
        {
            DeleteLog("analytics-debug-logs.txt");
        }

        // Deletes the sent data log.
        public static void DeleteSentDataLog()
        {
            DeleteLog("analytics-debug-sent-data.txt");
        }

        // Checks to see if the category should be logged.
        public static bool IsCategoryEnabled(LogCategory category)
        {
            // A category passes only when every one of its bits is set in the configuration, so a
            // combined flag needs all parts enabled; a zero category always passes.
            bool isEnabled = ((TheConfig & category) == category);
            return isEnabled;
        }
        // Formats data which is received before sending it to server.
        [Conditional("DEBUG")]
        public static void LogSentData(string message)
        {
            var timeOfEntry = DateTime.UtcNow.ToString(SendDataTimestampFormat);
            // The result is assigned to the local only, so the caller's string is unchanged and
            // nothing is written by this method.
            message = string.Format("[{0}]{1}{2}{1}", timeOfEntry, Environment.NewLine, message);
        }

        #endregion

        #region Public Static Properties

        // Gets the log lock.
        public static object Lock
        {
            get { return TheLock; }
        }

        #endregion

        #region Private Static Methods
        // Writes a critical method message for the library.
        private static void MethodCritical(LogCategory category, CapturePoint cp, string method, string format = EMPTY_STRING, params object[] parameters)
        {
            // A format containing literal braces with no parameters still goes through
            // string.Format and throws FormatException, so callers must escape them.
            string message = string.Format(format, parameters);
            message = string.Format(METHOD_NAME_FORMAT, CapturePointString(cp), method, message);
            LogMessage(category, LogLevel.Critical, message);
        }

        // Writes a warning method message for the library.
        private static void MethodWarn(LogCategory category, CapturePoint cp, string method, string format = EMPTY_STRING, params object[] parameters)
        {
            string message = string.Format(format, parameters);
            message = string.Format(METHOD_NAME_FORMAT, CapturePointString(cp), method, message);
            LogMessage(category, LogLevel.Warning, message);
        }

        // Writes an info method message for the library.
        private static void MethodInfo(LogCategory category, CapturePoint cp, string method, string format = EMPTY_STRING, params object[] parameters)
        {
            string message = string.Format(format, parameters);
            message = string.Format(METHOD_NAME_FORMAT, CapturePointString(cp), method, message);
            LogMessage(category, LogLevel.Info, message);
        }

        // Writes an exception method message for the library.
        private static void MethodException(LogCategory category, Exception ex, string method, string format = EMPTY_STRING, params object[] parameters)
        {
            // primarily to fix test cases as we don't keep context information when writing log messages in
            // MessageScheduler and HttpExceptionHandler classes.
            if (string.IsNullOrEmpty(method))
            {
                // Substitutes a placeholder so the method column is never blank in exception
                // lines.
                method = "<Unavailable>";
            }
            // first form up the error message from the exception object
            string exceptionMessage = string.Format("{0}: {1}", ex.GetType().Name, ex.Message);
            // then prefix the format with the provided message, if any
            string message;
            // Because the exception text always contains at least ": ", this branch never runs.
            if (string.IsNullOrEmpty(exceptionMessage))
            {
                message = exceptionMessage;
            }
            else if (parameters == null)
            {
                message = format + string.Format(" - {0}", exceptionMessage);
            }
            else
            {
                message = string.Format(format, parameters) + string.Format(" - {0}", exceptionMessage);
            }
            // HTML entities in exception messages from web responses are decoded so the log shows
            // plain characters.
            message = PlatformWeb.HtmlDecode(message);

            // Holding the lock across all lines keeps the exception block contiguous; nested locks
            // on the same object from LogMessage are allowed because Monitor is re-entrant.
            lock (Lock)
            {
                // log the message with some fancy formatting to make it obvious on the log
                LogMessage(category, LogLevel.Critical, "\n\n\n\n\n");
                message = string.Format(METHOD_NAME_FORMAT, CapturePointString(CapturePoint.Exception), method, message);
                LogMessage(category, LogLevel.Critical, message);
                LogMessage(category, LogLevel.Critical, "\n\n\n\n\n");
                // Stack traces can contain braces, which are safe here because they are a
                // parameter, not part of the format.
                LogMessage(category, LogLevel.Critical, "Exception call stack: {0}", ex.StackTrace);
                if (ex.InnerException != null)
                {
                    LogMessage(category, LogLevel.Critical, "\n\n\n\n\n");
                    // The whole inner exception is formatted through its ToString, so its message,
                    // type and stack all appear.
                    LogMessage(category, LogLevel.Critical, "Inner exception call stack: {0}", ex.InnerException);
                }
                LogMessage(category, LogLevel.Critical, "\n\n\n\n\n");
            }
        }

        // Deletes a log.
        private static void DeleteLog(string filename)
        {
            lock (TheLock)
            {
                try
                {
                    // Ensuring the directory first keeps DeleteFile from failing on a missing
                    // folder; RunSync blocks the caller under the lock until both finish.
                    Internal.Common.AsyncHelpers.RunSync(() => PlatformStorage.EnsureDirectoryExists(PlatformDirectoryFactory.StorageType.Application, "analytics\\debug"));
                    AsyncHelpers.RunSync(() => PlatformStorage.DeleteFile(PlatformDirectoryFactory.StorageType.Application, "analytics\\debug", filename, null));
                }
                catch (Exception)
                {
                    // If the delete fails, it's probably because the file doesn't exist, so don't worry about it.
                }
            }
        }

        // Returns the capture point string to use.
        private static string CapturePointString(CapturePoint cp)
        {
            // Casting back to char yields '+', '-', ' ' or '*' for the defined values.
            return ((char)cp).ToString();
        }

        // Writes a message for the library.
        private static void LogMessage(LogCategory category, LogLevel level, string format = EMPTY_STRING, params object[] parameters)
        {
            // parameters go through string.Format, so a message that is meant literally must use
            // the other overload to avoid brace errors.
            string message = string.Format(format, parameters);
            LogMessage(category, level, message);
        }
        // Writes a message for the library.
        private static void LogMessage(LogCategory category, LogLevel level, string message)
        {
            string datetime;
            string categoryString;

            DateTime now = DateTime.UtcNow;
            datetime = now.ToString("HH:mm:ss.fffffff");

            // Trims a trailing " - ", which METHOD_NAME_FORMAT leaves when the formatted message
            // is empty, e.g. "+   Run - " becomes "+   Run".
            if (message.EndsWith(SPACING_SEPARATOR))
            {
                message = message.Substring(0, message.Length - SPACING_SEPARATOR.Length);
            }

            categoryString = LogCategoryUtils.ToString(category);

            // The thread id is padded to eight hex digits, e.g. 26 becomes 0000001a.
            message = string.Format("[{0}]  [{1:x8}] |{2}| {3}", datetime, PlatformDebugging.CurrentManagedThreadId, categoryString, message);

            DoWriteMessage(message);
        }
        // Writes a message
        private static void DoWriteMessage(string message)
        {
            lock (TheLock)
            {
                // Messages over 512 characters are walked in 512-character steps; a 1200-character
                // message gives starts 0, 512 and 1024.
                if (message.Length > BUFFER_LENGTH)
                {
                    int start = 0;
                    int chunk;

                    // Using <= means a length that is an exact multiple of 512 produces one extra
                    // empty chunk, e.g. 1024 visits starts 0, 512 and 1024.
                    while (start <= message.Length)
                    {
                        chunk = message.Length - start;
                        start += BUFFER_LENGTH;
                    }
                }
            }
        }

        // This method is simply to write the log to the files.
        // It should only be used in Testing mode.
        [Conditional("DEBUG")]
        private static void LogLocalDebugMessage(string message,
            string destinationFile)
        {
            lock (TheLock)
            {
                try
                {
                    Internal.Common.AsyncHelpers.RunSync(() => PlatformStorage.EnsureDirectoryExists(PlatformDirectoryFactory.StorageType.Application, "analytics\\debug"));
                    // A newline is added to each entry so consecutive messages stay on separate
                    // lines of the file.
                    var logData = new UTF8Encoding().GetBytes(string.Format("{0}{1}", message, Environment.NewLine));
                    // Write failures, including disk-full, are swallowed so logging never throws
                    // into the caller.
                    AsyncHelpers.RunSync(() => PlatformStorage.CreateFile(PlatformDirectoryFactory.StorageType.Application, "analytics\\debug", destinationFile, logData, false));
                }
                catch (Exception)
                {
                    // If the write fails, don't worry about it.
                }
            }
        }

        #endregion
    }
}
