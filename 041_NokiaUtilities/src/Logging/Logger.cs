namespace Nokia.Utilities.Logging
{
    #region Using Directives

    using System.Diagnostics;
    using System.IO;

    using Nokia.Utilities.Serialisation;

    #endregion

    /// <summary>
    /// Class for logging to static file
    /// </summary>
    public class Logger
    {
        /// <summary>
        /// Initializes static members of the <see cref="Logger"/> class.
        /// </summary>
        static Logger()
        {
            // The default instance keeps LoggerInstance from being null. If a caller sets it to
            // null, every call here throws NullReferenceException.
            LoggerInstance = new DefaultLogger();
        }

        /// <summary>
        /// Gets or sets logger.
        /// </summary>
        public static ILogger LoggerInstance { get; set; }

        /// <summary>
        /// Closes a log file to free up resources.
        /// </summary>
        public static void Close()
        {
            LoggerInstance.Close();
        }

        /// <summary>
        /// Logs a message with the debug level.
        /// </summary>
        /// <param name="caller">
        /// The caller.
        /// </param>
        /// <param name="message">
        /// The message to be logged.
        /// </param>
        /// <param name="args">
        /// The arguments.
        /// </param>
        [Conditional("LOGGING_ENABLED")]
        [Conditional("DEBUG")]
        public static void Debug(object caller, string message, params object[] args)
        {
            // The Conditional attributes drop calls to this method unless the calling code defines
            // DEBUG or LOGGING_ENABLED. When a call is dropped, its arguments are not evaluated
            // either.
            LoggerInstance.Debug(caller, message, args);
        }

        /// <summary>
        /// Logs a message with the error level.
        /// </summary>
        /// <param name="caller">
        /// The caller.
        /// </param>
        /// <param name="message">
        /// The message to be logged.
        /// </param>
        /// <param name="args">
        /// The arguments.
        /// </param>
        public static void Error(object caller, string message, params object[] args)
        {
            LoggerInstance.Error(caller, message, args);
        }

        /// <summary>
        /// Logs a message with the information level.
        /// </summary>
        /// <param name="caller">
        /// The caller.
        /// </param>
        /// <param name="message">
        /// The message to be logged.
        /// </param>
        /// <param name="args">
        /// The arguments.
        /// </param>
        public static void Info(object caller, string message, params object[] args)
        {
            LoggerInstance.Info(caller, message, args);
        }

        /// <summary>
        /// Save log to isolated storage.
        /// </summary>
        /// <param name="filename">
        /// Filename.
        /// </param>
        [Conditional("LOGGING_ENABLED")]
        [Conditional("DEBUG")]
        public static void SaveToFile(string filename)
        {
            // This method is conditional in the same way as Debug, so calls vanish in builds
            // without those symbols.
            var serializer = new Serialiser();
            var stream = new MemoryStream();

            using (var writer = new StreamWriter(stream))
            {
                writer.Write(LoggerInstance.GetContent());
                writer.Flush();
                // Empty content saves nothing and leaves the logger open. Returning inside the
                // using block still disposes the writer and the stream.
                if (stream.Length == 0)
                {
                    return;
                }

                // Writing left the position at the end, so the stream is rewound before it is
                // copied.
                stream.Seek(0, SeekOrigin.Begin);
                serializer.CopyTo(stream, filename, serializer.Exists(filename));

                // The logger is closed only after content has been copied out.
                LoggerInstance.Close();
            }
        }

        /// <summary>
        /// Logs a message with the warning level.
        /// </summary>
        /// <param name="caller">
        /// The caller.
        /// </param>
        /// <param name="message">
        /// The message to be logged.
        /// </param>
        /// <param name="args">
        /// The arguments.
        /// </param>
        public static void Warning(object caller, string message, params object[] args)
        {
            LoggerInstance.Warning(caller, message, args);
        }
    }
}
