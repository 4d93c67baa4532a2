/*
 * Records exceptions as text files in an Errors folder and reads them back. LogException turns an
 * exception chain into text with ExceptionToString, hands it to the injected serialiser under a
 * timestamp file name, then prunes old files with HouseKeeping. GetExceptionLogs lists those files
 * straight from isolated storage, newest first, and parses each name back into its time.
 * GetExceptionDetails loads the text of one file through the serialiser. Listing and pruning only
 * see the files the serialiser wrote if both resolve Errors in the same application store.
 */
namespace Nokia.Utilities.Exceptions
{
    #region Using Directives

    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Globalization;
    using System.IO;
    using System.IO.IsolatedStorage;
    using System.Linq;
    using System.Reflection;
    using System.Text;
    using System.Threading;

    #endregion

    /// <summary>
    /// A class to log exceptions.
    /// </summary>
    public sealed class ExceptionLog : IExceptionLog, IExceptionView
    {
        #region Constants and Fields

        /// <summary>
        /// Seven fractional-second digits give fixed-width, 21-digit names, so plain string sorting
        /// of the names matches time order. GetExceptionLogs and HouseKeeping both rely on that
        /// order, and GetExceptionLogs parses names back with this same format.
        /// </summary>
        private static readonly string DateTimeFormat = "yyyyMMddHHmmssfffffff";

        private static readonly string LogDirectory = "Errors";

        private static readonly string LogFileExt = ".log";

        /// <summary>
        /// Number of newest log files that HouseKeeping leaves after each write.
        /// </summary>
        private static readonly int MaxErrorLogs = 5;

        /// <summary>
        /// Written in place of a null property value or a null Data value.
        /// </summary>
        private static readonly string NullString = "<null>";

        /// <summary>
        /// Properties left out of the reflection dump. Message, Data, StackTrace and InnerException
        /// are written by their own steps, while HelpLink, Source and TargetSite are not written at
        /// all.
        /// </summary>
        private readonly List<string> propertiesToIgnore = new List<string>
                                                               {
                                                                   "Data",
                                                                   "HelpLink",
                                                                   "InnerException",
                                                                   "Message",
                                                                   "Source",
                                                                   "StackTrace",
                                                                   "TargetSite"
                                                               };

        /// <summary>
        /// The serialiser used to physically store and retrieve error logs.
        /// </summary>
        private readonly Nokia.Utilities.Serialisation.ISerialiser serialiser;

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ExceptionLog"/> class.
        /// </summary>
        /// <param name="serialiser">
        /// The serialiser.
        /// </param>
        /// <exception cref="System.ArgumentNullException">
        /// Thrown if the serialiser is null.
        /// </exception>
        public ExceptionLog(Nokia.Utilities.Serialisation.ISerialiser serialiser)
        {
            if (serialiser == null)
            {
                throw new ArgumentNullException("serialiser");
            }

            this.serialiser = serialiser;
            // Creates the Errors folder up front, before any log is written into it.
            this.serialiser.EnsureFolderExists(LogDirectory);
        }

        #endregion

        #region Implemented Interfaces

        #region IExceptionView

        /// <summary>
        /// Converts an exception to a string.
        /// </summary>
        /// <param name="exception">
        /// The exception.
        /// </param>
        /// <returns>
        /// The <see cref="string"/>.
        /// </returns>
        public string ExceptionToString(Exception exception)
        {
            #region Code

            try
            {
                var sb = new StringBuilder();
                Exception currentException = exception;
                // Walks the chain from the outer exception to the innermost one through
                // InnerException. A null exception skips the loop and yields an empty string.
                while (currentException != null)
                {
                    sb.Append(currentException.GetType());
                    sb.Append(" - ");
                    sb.AppendLine(currentException.Message);

                    var propertyInfos = currentException.GetType().GetProperties();
                    var count = propertyInfos.Length;
                    // For a ThreadAbortException the extra public properties are not read, but its
                    // Data entries and stack trace are still written.
                    if (!(currentException is ThreadAbortException))
                    {
                        for (var index = 0; index < count; index++)
                        {
                            var propertyInfo = propertyInfos[index];
                            try
                            {
                                if (this.propertiesToIgnore.Contains(propertyInfo.Name))
                                {
                                    continue;
                                }

                                // Each remaining public property, including any a derived
                                // exception adds, is written as "Name : value". A getter that
                                // throws lands in the catch below, so one bad property does not
                                // stop the rest of the dump.
                                var propertyValue = propertyInfo.GetValue(currentException, null);
                                sb.AppendFormat(
                                    CultureInfo.InvariantCulture,
                                    "{0} : {1}",
                                    propertyInfo.Name,
                                    propertyValue != null ? propertyValue.ToString() : NullString);
                                sb.AppendLine();
                            }
                            catch
                            {
                                sb.AppendFormat(CultureInfo.InvariantCulture, "{0} : Failed to read value.", propertyInfo.Name);
                            }
                        }
                    }

                    // Data entries follow as "Data\key : value" lines, one per entry.
                    foreach (var key in currentException.Data.Keys)
                    {
                        var value = currentException.Data[key];
                        sb.AppendFormat(
                            CultureInfo.InvariantCulture,
                            "Data\\{0} : {1}",
                            key,
                            value != null ? value.ToString() : NullString);
                        sb.AppendLine();
                    }

                    sb.AppendLine();
                    sb.Append("StackTrace: ");
                    sb.AppendLine();
                    sb.Append(currentException.StackTrace);

                    // Moves inward; the banner is written only between two exceptions, never after
                    // the last one.
                    currentException = currentException.InnerException;
                    if (currentException != null)
                    {
                        sb.AppendLine();
                        sb.AppendLine();
                        sb.Append("/************************ INNER EXCEPTION ************************\\");
                        sb.AppendLine();
                    }
                }

                return sb.ToString();
            }
            catch (Exception e)
            {
                // If building the text fails, a short message describing that failure is returned
                // instead, after breaking into an attached debugger. If even that throws, null is
                // returned.
                try
                {
                    if (Debugger.IsAttached)
                    {
                        Debugger.Break();
                    }

                    return "Error logging exception: " + e.Message + " - " + e.StackTrace;
                }
                catch
                {
                    return null;
                }
            }

            #endregion
        }

        /// <summary>
        /// Retrieves the actual exception details stored for the specified exception log file.
        /// </summary>
        /// <param name="file">
        /// The file.
        /// </param>
        /// <returns>
        /// The <see cref="string"/>.
        /// </returns>
        public string GetExceptionDetails(ExceptionLogFile file)
        {
            // The stored FilePath is the bare name that GetFileNames returned, so the folder is
            // joined back on.
            var exceptionDetailsPath = Path.Combine(LogDirectory, file.FilePath);
            return this.serialiser.Deserialize<string>(exceptionDetailsPath);
        }

        /// <summary>
        /// Gets collection of all exception logs available.
        /// </summary>
        /// <returns>
        /// The <see cref="IEnumerable{ExceptionLogFile}"/>.
        /// </returns>
        public IEnumerable<ExceptionLogFile> GetExceptionLogs()
        {
            // Descending string order on the fixed-width names puts the newest log first. Each
            // name without .log is parsed with DateTimeFormat, so a .log file in the folder with
            // any other name makes ParseExact throw.
            var paths =
                GetExceptionLogFilePaths().OrderByDescending(filePath => filePath).Select(
                    filePath =>
                    new ExceptionLogFile
                    {
                        FilePath = filePath,
                        TimeOfException =
                            DateTime.ParseExact(
                                Path.GetFileNameWithoutExtension(filePath),
                                DateTimeFormat,
                                CultureInfo.InvariantCulture)
                    }).ToList();
            return paths;
        }

        /// <summary>
        /// Logs the exception.
        /// </summary>
        /// <param name="ex">
        /// The error log.
        /// </param>
        /// <param name="exceptionDateTime">
        /// The exception date time.
        /// </param>
        public void LogException(Exception ex, DateTime? exceptionDateTime = null)
        {
            // Without a supplied time, the name uses the current UTC time.
            var dateTime = exceptionDateTime ?? DateTime.UtcNow;
            try
            {
                // The name is the 21-digit timestamp plus .log, placed under Errors.
                var fileName = string.Concat(dateTime.ToString(DateTimeFormat, CultureInfo.InvariantCulture), LogFileExt);
                var filePath = Path.Combine(LogDirectory, fileName);
                this.serialiser.Serialise(filePath, this.ExceptionToString(ex));
                // Pruning runs after the write, so the new file counts toward the limit. Any
                // failure in formatting, writing or pruning is swallowed by the catch below, so
                // LogException does not throw from these steps.
                this.HouseKeeping();
            }
            catch
            {
                // We can't do anything about the exception. 
            }
        }

        #endregion

        #endregion

        #region Methods

        /// <summary>
        /// Gets the names of the stored exception log files.
        /// </summary>
        /// <returns>
        /// The <see cref="List{String}"/>.
        /// </returns>
        private static List<string> GetExceptionLogFilePaths()
        {
            // Reads isolated storage directly, not through the serialiser; if Errors does not
            // exist, the list is empty.
            var filePaths = new List<string>();
            using (var iso = IsolatedStorageFile.GetUserStoreForApplication())
            {
                if (iso.DirectoryExists(LogDirectory))
                {
                    filePaths.AddRange(iso.GetFileNames(Path.Combine(LogDirectory, string.Concat("*", LogFileExt))));
                }
            }

            return filePaths;
        }

        /// <summary>
        /// Perform HouseKeeping on the full-archive logs
        /// </summary>
        private void HouseKeeping()
        {
            var files = GetExceptionLogFilePaths();
            // With fewer than MaxErrorLogs files there is nothing to prune. At exactly five files
            // the guard passes, but the loop below deletes nothing.
            if (files.Count < MaxErrorLogs)
            {
                return;
            }

            // Ascending sort puts the oldest names first.
            files.Sort();

            using (var iso = IsolatedStorageFile.GetUserStoreForApplication())
            {
                // Example: with seven files, the loop deletes the two oldest and leaves five.
                while (files.Count > MaxErrorLogs)
                {
                    iso.DeleteFile(Path.Combine(LogDirectory, files[0]));
                    files.RemoveAt(0);
                }
            }
        }

        #endregion
    }
}
