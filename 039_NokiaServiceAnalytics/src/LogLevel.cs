namespace Nokia.Service.Analytics
{
    using System;
    
    /// <summary>
    /// Determines the analytics log level
    /// </summary>
    [Flags]
    public enum LogLevel
    {
        /// <summary>
        /// Disables analytics logging
        /// </summary>
        None = 0,

        /// <summary>
        /// Primary / feature logging
        /// </summary>
        Primary = 1,

        /// <summary>
        /// Secondary / all other logging
        /// </summary>
        Secondary = 2,
    }
}
