namespace GarvaTo.Features.Utilities.Logging
{
    /// <summary>
    /// Ordered from None (0) through increasing verbosity to All, so a level can be compared as a
    /// threshold.
    /// </summary>
    public enum LogLevel 
    {
        None,
        Critical,
        Error,
        Warning,
        Info,
        Debug,
        Diagnostic,
        All,
        // Members the callers name that this enum lacked, added after the existing ones.
        Disabled = None,
        Silent = None
    }
}
