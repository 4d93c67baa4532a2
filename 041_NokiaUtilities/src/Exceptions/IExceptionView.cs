namespace Nokia.Utilities.Exceptions
{
    using System.Collections.Generic;

    /// <summary>
    /// exception log reporter
    /// </summary>
    public interface IExceptionView
    {
        /// <summary>
        /// Get the detail of the exception logged
        /// </summary>
        /// <param name="file">file to fetch the information</param>
        /// <returns>the information</returns>
        string GetExceptionDetails(ExceptionLogFile file);

        /// <summary>
        /// Get all the exception logs
        /// </summary>
        /// <returns>The information</returns>
        IEnumerable<ExceptionLogFile> GetExceptionLogs();
    }
}
