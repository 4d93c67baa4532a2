namespace Nokia.Utilities.Logging
{
    /// <summary>
    /// Controls the verbosity of logging output.
    /// Logging will be enabled for the level, and all levels above. e.g. LogLevel.Error will enable error logging only.
    /// LogLevel.Debug will enable debug+info+warning+error.
    /// </summary>
    public enum LogLevel
    {
        /// <summary>
        /// Minimal logging, errors only
        /// </summary>
        Error = 0,

        /// <summary>
        /// Low logging, errors and warnings only
        /// </summary>
        Warning = 1,

        /// <summary>
        /// Medium logging, errors, warnings and information
        /// </summary>
        Info = 2,

        /// <summary>
        /// High logging, errors, warnings, information and debug
        /// </summary>
        Debug = 3,

        /// <summary>
        /// Maximum logging, equivalent to Debug
        /// </summary>
        All = 4,
    }
}
