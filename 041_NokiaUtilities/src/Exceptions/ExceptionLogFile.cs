namespace Nokia.Utilities.Exceptions
{
    using System;

    /// <summary>
    /// One stored exception log: its file name inside the log folder and the time the exception was logged.
    /// </summary>
    public sealed class ExceptionLogFile
    {
        public string FilePath { get; set; }

        public DateTime TimeOfException { get; set; }
    }
}
