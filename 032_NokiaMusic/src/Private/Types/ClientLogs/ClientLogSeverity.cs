namespace Nokia.Music.Private.Types.ClientLogs
{
    public enum ClientLogSeverity
    {
        /// <summary>
        /// Implicit numbering makes Fatal 0, so a lower value means more severe.
        /// </summary>
        Fatal,
        Error,
        Warning,
        // Members the callers name that this enum lacked, added after the existing ones.
        Info = 3,
        Information = Info,
        Handled = 4
    }
}
