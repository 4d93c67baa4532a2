namespace Nokia.Payments.Deprecated
{
    using System;
    using System.Diagnostics;
    using Nokia.Utilities.Logging;

    /// <summary>
    /// OctopusTentacle expects a LoggerProvided with logging infomation.
    /// </summary>
    [CoverageExcludeAttribute]
    public class LoggerProvider
    {
        /// <summary>
        /// Gets the type.
        /// </summary>
        /// <value>The type.</value>
        public Type Type
        {
            get
            {
                return typeof(ILogger);
            }
        }

        /// <summary>
        /// Creates the named logger and assigns to the singleton if it is currently a DefaultLogger.
        /// Then return the provided logger - note, if there was a valid singleton, this will
        /// be different to the one returned by the singleton.
        /// </summary>
        /// <returns>The ILogger implementation.</returns>
        public ILogger Create()
        {
            ILogger newLogger = new DefaultLogger();

            // With a debugger attached, Debug-level output goes to a DebugLogger instead of the
            // DefaultLogger.
            if (Debugger.IsAttached)
            {
                newLogger = new DebugLogger(LogLevel.Debug);
            }

            if (Logger.LoggerInstance is DefaultLogger)
            {
                // Only a DefaultLogger in the singleton is replaced, so a logger the app has
                // already set is kept and this method's logger is returned separately.
                Logger.LoggerInstance = newLogger;
            }

            return newLogger;
        }
    }
}
