using System;
using System.Diagnostics;
using System.IO;
using System.IO.IsolatedStorage;
using System.Reflection;
using System.Text;
using System.Threading;
using Nokia.InAppAnalytics.Internal.Constants;
using Nokia.InAppAnalytics.Internal.Utilities;
using Ionic.Zlib;

namespace Nokia.InAppAnalytics.Internal.Logging
{
    /// <summary>
    /// This code will generally be used in a debug scenario, so:
    /// 
    /// EXTREME PERFORMANCE COSTS MAY EXIST!!!
    /// 
    /// </summary>
    internal class LoggingManager
    {

        #region Local Private Constants
        /// <summary>
        /// This is like C style message formatting.
        ///  
        ///    {0} is reflection key
        ///    {1} is method name and possibly property
        /// </summary>
        private const string METHOD_NAME_EXIT_FORMAT = "{0}   {1}";

        /// <summary>
        /// This is like C style message formatting.
        ///  
        ///    {0} is Capture point (entry, exit, internal)
        ///    {1} is method name and possibly property
        ///    {2} format string
        /// </summary>
        private const string METHOD_NAME_FORMAT = "{0}   {1} - {2}";

        /// <summary>
        /// A string just to make simplify the writing out of the string.
        /// </summary>
        private const string SPACING_SEPARATOR = " - ";

        /// <summary>
        /// Access empty strings from here so that we can reduce memory allocations
        /// </summary>
        private const string EMPTY_STRING = "";

        /// <summary>
        /// Perhaps internal logic is at fault, and GetCallingMethod can't find the proper method. Return a dummy so that we don't crash.
        /// </summary>
        private const string RELEASE_BUILD_UNKNOWN_METHOD = "<release build - unknown method>";

        /// <summary>
        /// Separator between the type name and the member name.
        /// </summary>
        private const string SINGLE_DOT = ".";

        /// <summary>
        /// Prevent string allocations below
        /// </summary>
        private const string PROPERTY_GET = "get_";
        /// <summary>
        /// Accessor prefixes are replaced by a suffix. For example, "get_Count" on a type becomes
        /// "Type.Count(G)" and "set_Count" becomes "Type.Count(S)".
        /// </summary>
        private const string PROPERTY_POSTFIX_GET = "(G)";
        private const string PROPERTY_SET = "set_";
        private const string PROPERTY_POSTFIX_SET = "(S)";

        /// <summary>
        /// File name of the debug log inside the logging directory.
        /// </summary>
        private const string LOG_FILENAME = "analytics-debug-logs.txt";

        /// <summary>
        /// Format of the timestamp at the start of each log line.
        /// </summary>
        private const string TIMESTAMP_FORMAT = "HH:mm:ss.fffffff";
        #endregion

        /// <summary>
        /// An internal level.
        /// </summary>
        public enum CapturePoint
        {
            /// <summary>
            /// Represent the beginning of the method scope
            /// </summary>
            Entry = (int)'+',
            /// <summary>
            /// Represent the end of the method scope
            /// </summary>
            Exit = (int)'-',
            /// <summary>
            /// Represent a random point within the method
            /// </summary>
            Internal = (int)' ', // Not visible in output as ' ' is ignored
            /// <summary>
            /// Represent an exception logging event
            /// </summary>
            Exception = (int)'*'
        }

        /// <summary>
        /// Values for the message level
        /// </summary>
        public enum LogLevel
        {
            /// <summary>
            /// Only Critical and Warning get past LogMessage. Info messages are formatted and then
            /// dropped there.
            /// </summary>
            Critical = 3,
            Warning = 2,
            Info = 1
        }

        #region It only makes sense to put access to these values next to the class

        /// <summary>
        /// TheLock guards Configure and DeleteLog. IsCategoryEnabled reads TheConfig without taking
        /// it.
        /// </summary>
        private static object TheLock = new object();

        /// <summary>
        /// This should really be set by the top level assembly that glues this to an application.
        /// </summary>
        private static LogCategory TheConfig = LogCategory.Tasks | LogCategory.API | LogCategory.WebRequests | LogCategory.WebOperations | LogCategory.OTAConfig;

        #endregion

        /// <summary>
        /// Log a message that is always compiled, and always logged.
        /// Consider using LoggingManager.Info() messages when possible.
        /// </summary>
        /// <param name="format">The string format.</param>
        /// <param name="parameters">Optional parameters consumed in the formatted string.</param>
        public static void Critical(string format = EMPTY_STRING, params object[] parameters)
        {
            // With the default depth 2, frame 0 is GetCallingMethod, frame 1 is Critical and frame
            // 2 is its caller. Adding a wrapper level in between shifts which method gets named.
            string methodName = GetCallingMethod();
            // Critical and Warn never call IsCategoryEnabled, so they are logged whatever
            // categories are configured.
            MethodCritical(LogCategory.Critical, CapturePoint.Internal, methodName, format, parameters);
        }

        /// <summary>
        /// Log a message that is always compiled, and logged warning-level messages.
        /// </summary>
        /// <param name="format">The string format.</param>
        /// <param name="parameters">Optional parameters consumed in the formatted string.</param>
        public static void Warn(string format = EMPTY_STRING, params object[] parameters)
        {
            string methodName = GetCallingMethod();
            MethodWarn(LogCategory.Warning, CapturePoint.Internal, methodName, format, parameters);
        }

        /// <summary>
        /// This logging method does not conditionally compile an informational message.
        /// The final of a release candidate should not have these additional debug
        /// messages contained.
        /// 
        /// However, changes in this file to comment out this conditional can do it.
        /// </summary>
        /// <param name="cp">A capture point for the method.</param>
        /// <param name="format">The string format.</param>
        /// <param name="parameters">Optional parameters consumed in the formatted string.</param>
        public static void Info(CapturePoint cp, string format = EMPTY_STRING, params object[] parameters)
        {
            // This overload uses LogCategory.Unknown and checks no category. The method name is
            // fixed text, not a stack lookup.
            String methodName = RELEASE_BUILD_UNKNOWN_METHOD;
            MethodInfo(LogCategory.Unknown, cp, methodName, format, parameters);
        }

        /// <summary>
        /// This logging method does not conditionally compile an informational message.
        /// The final of a release candidate should not have these additional debug
        /// messages contained.
        /// 
        /// However, changes in this file to comment out this conditional can do it.
        /// </summary>
        /// <param name="category">Category flag that determines whether or not this
        /// is logged.</param>
        /// <param name="format">The string format.</param>
        /// <param name="parameters">Optional parameters consumed in the formatted string.</param>
        public static void InfoEntry(LogCategory category, string format = EMPTY_STRING, params object[] parameters)
        {
            bool canLog = IsCategoryEnabled(category);
            if (canLog)
            {
                String methodName = RELEASE_BUILD_UNKNOWN_METHOD;
                MethodInfo(category, LoggingManager.CapturePoint.Entry, methodName, format, parameters);
            }
        }

        /// <summary>
        /// This logging method does not conditionally compile an informational message.
        /// The final of a release candidate should not have these additional debug
        /// messages contained.
        /// 
        /// However, changes in this file to comment out this conditional can do it.
        /// </summary>
        /// <param name="category">Category flag that determines whether or not this
        /// is logged.</param>
        /// <param name="format">The string format.</param>
        /// <param name="parameters">Optional parameters consumed in the formatted string.</param>
        public static void InfoExit(LogCategory category, string format = EMPTY_STRING, params object[] parameters)
        {
            bool canLog = IsCategoryEnabled(category);
            if (canLog)
            {
                String methodName = RELEASE_BUILD_UNKNOWN_METHOD;
                MethodInfo(category, LoggingManager.CapturePoint.Exit, methodName, format, parameters);
            }
        }

        /// <summary>
        /// This logging method does not conditionally compile an informational message.
        /// The final of a release candidate should not have these additional debug
        /// messages contained.
        /// 
        /// However, changes in this file to comment out this conditional can do it.
        /// </summary>
        /// <param name="category">Category flag that determines whether or not this
        /// is logged.</param>
        /// <param name="format">The string format.</param>
        /// <param name="parameters">Optional parameters consumed in the formatted string.</param>
        public static void Info(LogCategory category, string format = EMPTY_STRING, params object[] parameters)
        {
            bool canLog = IsCategoryEnabled(category);
            if (canLog)
            {
                String methodName = RELEASE_BUILD_UNKNOWN_METHOD;
                MethodInfo(category, LoggingManager.CapturePoint.Internal, methodName, format, parameters);
            }
        }

        public static void Exception(Exception ex)
        {
            // An empty format makes the logged message just ex.Message.
            Exception(ex, EMPTY_STRING);         
        }

        public static void Exception(Exception ex, string format = EMPTY_STRING, params object[] parameters)
        {
            // Passing a null method makes MethodException look up the caller from the stack.
            MethodException(LogCategory.Exception, ex, null, format, parameters);
        }

        /// <summary>
        /// This sets our internal logging configuration. This should probably be
        /// called once during initialization by something like an assembly.
        /// </summary>
        /// <param name="config"></param>
        public static void Configure(LogCategory config)
        {
            // This replaces the whole category set and does not merge with the previous one.
            lock (TheLock)
            {
                TheConfig = config;
            }      
        }

        /// <summary>
        /// peekDepth counts from this method: 0 is GetCallingMethod itself, 1 its caller, 2 the
        /// caller's caller.
        /// </summary>
        public static string GetCallingMethod(int peekDepth = 2)
        {
            // Peek 2 out on the stack to figure out who called the logging manager.
            System.Diagnostics.StackTrace st = new System.Diagnostics.StackTrace();
            System.Diagnostics.StackFrame sf = st.GetFrame(peekDepth);

            return GetCallingMethod(sf);
        }

        public static void DeleteLog()
        {
            lock (TheLock)
            {
                try
                {
                    // The debug directory is created if it is missing. Any storage exception is
                    // swallowed, so deleting the log never throws to the caller.
                    using (IsolatedStorageFile isoStore = IsolatedStorageFile.GetUserStoreForApplication())
                    {
                        if (!isoStore.DirectoryExists(StoreConstants.AnalyticsLoggingDirectory))
                        {
                            isoStore.CreateDirectory(StoreConstants.AnalyticsLoggingDirectory);
                        }

                        String devFile = Path.Combine(StoreConstants.AnalyticsLoggingDirectory, LOG_FILENAME);
                        if (isoStore.FileExists(devFile))
                        {
                            isoStore.DeleteFile(devFile);
                        }
                    }
                }
                catch (Exception)
                {
                }
            }
        }

        #region Concrete Implementation

        private static void MethodCritical(LogCategory category, CapturePoint cp, string method, string format = EMPTY_STRING, params object[] parameters)
        {
            // The format must not reference more parameters than are given, or string.Format
            // throws FormatException. With the default empty format the result is "".
            string messageOut = string.Format(format, parameters);

            // Example: Entry, "Foo.Bar" and "done" give "+   Foo.Bar - done". An empty message
            // leaves a trailing " - ", which LogMessage strips.
            messageOut = string.Format(METHOD_NAME_FORMAT, CapturePointString(cp), method, messageOut);
            LogMessage(category, LogLevel.Critical, messageOut);
        }

        private static void MethodWarn(LogCategory category, CapturePoint cp, string method, string format = EMPTY_STRING, params object[] parameters)
        {
            string messageOut = string.Format(format, parameters);

            messageOut = string.Format(METHOD_NAME_FORMAT, CapturePointString(cp), method, messageOut);
            LogMessage(category, LogLevel.Warning, messageOut);
        }

        private static void MethodInfo(LogCategory category, CapturePoint cp, string method, string format = EMPTY_STRING, params object[] parameters)
        {
            string messageOut = string.Format(format, parameters);

            messageOut = string.Format(METHOD_NAME_FORMAT, CapturePointString(cp), method, messageOut);
            LogMessage(category, LogLevel.Info, messageOut);
        }

        private static void MethodException(LogCategory category, Exception ex, string method, string format = EMPTY_STRING, params object[] parameters)
        {
            StackTrace stackTrace = null;

            if (String.IsNullOrEmpty(method))
            {
                // Depth 3 skips GetCallingMethod, MethodException and the public Exception
                // overload.
                method = GetCallingMethod(out stackTrace);
            }
            else
            {
                // The trace is still captured here because the frame listing below needs it.
                GetCallingMethod(out stackTrace);
            }

            string messageOut;

            // Example: format "save {0}", parameters ["a"] and ex.Message "boom" give "save a
            // (boom)". parameters is null only when null is passed explicitly; then format is used
            // as is, without formatting.
            if (String.IsNullOrEmpty(format))
            {
                messageOut = ex.Message;
            }
            else if (parameters == null)
            {
                messageOut = format + String.Format(" ({0})", ex.Message);
            }
            else
            {
                messageOut = String.Format(format, parameters) + String.Format(" ({0})", ex.Message);
            }

            // Turns HTML entities such as "&amp;" back into plain characters.
            messageOut = System.Net.WebUtility.HtmlDecode(messageOut);
            // Runs of blank lines set the exception report apart from the surrounding log lines.
            LogMessage(category, LogLevel.Critical, "\n\n\n\n\n");

            // Print a message that identifies the calling method and the exception.
            messageOut = String.Format(METHOD_NAME_FORMAT, CapturePointString(CapturePoint.Exception), method, messageOut);
            LogMessage(category, LogLevel.Critical, messageOut);

            // Trace out where the exception was made.
            StackFrame[] frameArray = stackTrace.GetFrames();
            foreach (StackFrame sFrame in frameArray)
            {
                // These frames come from the stack at the logging call, with the logging frames
                // included. The exception's own trace is written below from ex.StackTrace.
                method = GetCallingMethod(sFrame);

                LogMessage(category, LogLevel.Critical, string.Format("\t\t\t" + method));
            }

            LogMessage(category, LogLevel.Critical, "\n\n\n\n\n");

            LogMessage(category, LogLevel.Critical, "Exception call stack: {0}", ex.StackTrace);
            if (ex.InnerException != null)
            {
                LogMessage(category, LogLevel.Critical, "\n\n\n\n\n");
                // The inner exception object itself is formatted, so its ToString output (type,
                // message and trace) is logged.
                LogMessage(category, LogLevel.Critical, "Inner exception call stack: {0}", ex.InnerException);
            }
            LogMessage(category, LogLevel.Critical, "\n\n\n\n\n");
        }



        private static bool IsCategoryEnabled(LogCategory category)
        {
            // Every bit of category must be set in TheConfig. Example: a config of Tasks | API
            // enables Tasks but not Tasks | Store. None (0) always passes. Negative values such as
            // Unknown set most bits, so they pass only with a config like Any.
            bool canLog = (TheConfig & category) == category;
            return canLog;
        }

        private static string GetCallingMethod(out StackTrace stackTrace)
        {
            // Peek 3 out on the stack to figure out who called the logging manager.
            stackTrace = new System.Diagnostics.StackTrace();
            System.Diagnostics.StackFrame sf = stackTrace.GetFrame(3);
            return GetCallingMethod(sf);
        }

        private static string GetCallingMethod(StackFrame frame)
        {
            // A constructor's name is ".ctor" and is appended without an extra dot, so a
            // constructor of Foo reads "Foo.ctor".
            MethodBase methodBase = frame.GetMethod();

            StringBuilder sb = new StringBuilder();
            sb.Append(methodBase.DeclaringType.ToString());
            string mName = methodBase.Name;

            // If this isn't a method it is a constructor or something; for now, just build with an above.
            if (methodBase.MemberType == MemberTypes.Constructor)
            {
                sb.Append(mName);
            }
            else
            {
                sb.Append(SINGLE_DOT);

                // Any method whose name starts with "get_" or "set_" is shown this way, not only
                // property accessors.
                if (mName.StartsWith(PROPERTY_GET))
                {
                    sb.Append(mName.Remove(0, PROPERTY_GET.Length));
                    sb.Append(PROPERTY_POSTFIX_GET);
                }
                else if (mName.StartsWith(PROPERTY_SET))
                {
                    sb.Append(mName.Remove(0, PROPERTY_SET.Length));
                    sb.Append(PROPERTY_POSTFIX_SET);
                }
                else
                {
                    sb.Append(mName);
                }
            }

            return sb.ToString();
        }


        private static string CapturePointString(CapturePoint cp)
        {
            int cpAsInt = (int)cp;
            return ((char)cpAsInt).ToString();
        }

        private static void LogMessage(LogCategory category, LogLevel level, string format = EMPTY_STRING, params object[] parameters)
        {
            // This formats once; the string overload then adds the timestamp, thread and category.
            string messageOut = string.Format(format, parameters);
            LogMessage(category, level, messageOut);
        }

        private static void LogMessage(LogCategory category, LogLevel level, string message)
        {
            bool canLog = false;

            // Info messages stop here, so only Critical and Warning lines are built.
            canLog = level == LogLevel.Critical || level == LogLevel.Warning;

            if (canLog)
            {
                string timestamp, categoryString;

                DateTime utcTimestamp = DateTime.UtcNow;
                // UTC time with seven fractional digits, e.g. "14:03:22.1234567".
                timestamp = utcTimestamp.ToString(TIMESTAMP_FORMAT);

                // Strip off extranoues spacing separator
                if (message.EndsWith(SPACING_SEPARATOR))
                {
                    // Removes the " - " that METHOD_NAME_FORMAT leaves when the message part is
                    // empty.
                    message = message.Substring(0, message.Length - SPACING_SEPARATOR.Length);
                }

                categoryString = LogCategoryUtils.ToString(category);
                // Example: thread 10 gives "[14:03:22.1234567]  [0000000a] |<category>| +
                // Foo.Bar". The x8 specifier pads the thread id to eight hex digits.
                message = string.Format("[{0}]  [{1:x8}] |{2}| {3}", timestamp, Thread.CurrentThread.ManagedThreadId , categoryString, message);
            }
        }
        #endregion
    }
}
