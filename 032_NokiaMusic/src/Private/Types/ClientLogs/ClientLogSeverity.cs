namespace Nokia.Music.Private.Types.ClientLogs
{
    public enum ClientLogSeverity
    {
        /// <summary>
        /// Implicit numbering makes Fatal 0, so a lower value means more severe.
        /// </summary>
        Fatal,
        Error,
        Warning
    }
}
