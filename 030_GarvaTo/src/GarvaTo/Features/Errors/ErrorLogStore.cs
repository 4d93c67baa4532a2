/*
 * Turns exceptions and informational messages into ClientLogItem records and saves each one as its
 * own file in the "ErrorSubmissions" folder, where a caller can later read them back and delete
 * them. LogAsync splits an AggregateException into its children. For each exception it builds an
 * item through CreateClientLogItem, which fills in client details, severity, server time, a
 * context dictionary, device details and a hash. It then adds inner exceptions and, optionally,
 * the recent log buffer to the stack trace, and passes the item to StoreLogItemAsync. The
 * generated "Filename" context entry names the file when the item is saved, and
 * RemoveStoredErrorsAsync later uses it to find the file to delete.
 */
namespace GarvaTo.Features.Errors
{
    using GarvaTo.Features.Analytics;
    using GarvaTo.Features.Analytics.Collectors;
    using GarvaTo.Features.Account;
    using GarvaTo.Features.ClientSpecific;
    using GarvaTo.Features.Diagnostics;
    using GarvaTo.Features.Environment;
    using GarvaTo.Features.Extensions;
    using GarvaTo.Features.UserHistory.Schema;
    using GarvaTo.Features.Utilities;
    using GarvaTo.Features.Utilities.Logging;
    using GarvaTo.Features.Utilities.Timers;
    using Nokia.Music.Private.Types.ClientLogs;
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.IO;
    using System.Linq;
    using System.Text;
    using System.Threading.Tasks;
    using ServerTime = GarvaTo.Features.Utilities.Timers.ServerTime;

    public class ErrorLogStore : IErrorLogStore
    {
        /// <summary>
        /// Relative folder used for saving, loading and deleting alike, so stored items can only be
        /// found again if all three use this same constant.
        /// </summary>
        private const string ErrorSubmissionFolder = "ErrorSubmissions";
        private const string ExceptionExtension = ".exception";
        private readonly IClientDetails _clientDetails;
        private readonly IDeviceDetails _deviceDetails;
        private readonly IExtendedSerialiser _serialiser;
        private readonly IHasher _hasher;
        private readonly IEnhancedLogging _enhancedLogging;
        private readonly IAnalyticsProperties _analyticsProperties;
        private readonly INavigationCurrentPage _navigationCurrentPage;
        private readonly IFileOperations _fileOperations;
        private readonly IAccount _account;
        private readonly IClientSettings _clientSettings;
        
        public ErrorLogStore(IExtendedSerialiser serialiser, IFileOperations fileOperations, IClientDetails clientDetails, IDeviceDetails deviceDetails, IHasher hasher, IEnhancedLogging enhancedLogging, IAnalyticsProperties analyticsProperties, INavigationCurrentPage navigationCurrentPage, IAccount account, IClientSettings clientSettings)
        {
            this._serialiser = serialiser;
            this._fileOperations = fileOperations;
            this._clientDetails = clientDetails;
            this._deviceDetails = deviceDetails;
            this._hasher = hasher;
            this._enhancedLogging = enhancedLogging;
            this._analyticsProperties = analyticsProperties;
            this._navigationCurrentPage = navigationCurrentPage;
            this._account = account;
            this._clientSettings = clientSettings;
        }

        /// <summary>
        /// ex must not be null, because it is written to the logger before the try block. An
        /// AggregateException is written here once, and then each of its children is written again
        /// when the method calls itself.
        /// </summary>
        public async Task LogAsync(Exception ex, ErrorCategory category, bool fatal, params KeyValuePair<string, string>[] otherInfo)
        {
            Logger.Error(this, ex.ToString());

            try
            {
                // If there are nested exceptions, call method recursively
                var aggregateException = ex as AggregateException;
                // Every child is logged with the same category, fatal flag and otherInfo, and the
                // aggregate itself is never stored. An aggregate nested inside another is split
                // again by the recursive call.
                if (aggregateException != null && aggregateException.InnerExceptions != null)
                {
                    foreach (var innerException in aggregateException.InnerExceptions)
                    {
                        await LogAsync(innerException, category, fatal, otherInfo);
                    }

                    return;
                }

                // The "u" format gives a sortable universal time ending in Z, taken from the
                // device clock, while the item's Date comes from ServerTime instead.
                string timeStampOfException = DateTime.UtcNow.ToString("u");

                var clientLog = CreateClientLogItem(ex, category, fatal, timeStampOfException, otherInfo);

                if (ex.InnerException != null)
                {
                    // We'll add the inner exceptions to the stack trace
                    var stackTraceBuilder = new StringBuilder(clientLog.StackTrace);

                    // Caps how many inner exceptions are walked, so a chain twelve exceptions deep
                    // records only the first ten inner ones.
                    int maxNumberOfInnerExceptionsToRecord = 10;
                    // The loop reassigns ex itself to walk down the chain, so after this block ex
                    // no longer refers to the exception passed in.
                    for (var innerExceptionIndex = 0; innerExceptionIndex < maxNumberOfInnerExceptionsToRecord && ex.InnerException != null; ex = ex.InnerException, innerExceptionIndex++)
                    {
                        // Blank lines separate the entries only when text already precedes them.
                        // An outer exception that was never thrown has a null stack trace, so its
                        // first inner entry starts without a gap.
                        if (stackTraceBuilder.Length > 0)
                        {
                            stackTraceBuilder.AppendLine();
                            stackTraceBuilder.AppendLine();
                        }

                        stackTraceBuilder.AppendFormat("INNER EXCEPTION: {0} {1}{2}", ex.InnerException.GetType().Name, ex.InnerException.Message, System.Environment.NewLine);

                        if (ex.InnerException.StackTrace != null)
                        {
                            stackTraceBuilder.Append(ex.InnerException.StackTrace);
                        }
                    }

                    // The outer stack trace seeds the builder and is appended once more after all
                    // the inner entries.
                    stackTraceBuilder.AppendLine(clientLog.StackTrace);
                    clientLog.StackTrace = stackTraceBuilder.ToString();
                }

                // If logging is enabled then add the log buffer for even better detail in the report
                if (this._enhancedLogging.IsEnhancedLoggingEnabled)
                {
                    // This runs after AddErrorHash, so the Hash covers only the message and the
                    // outer stack trace, never the inner exceptions or the log buffer.
                    this.AddLogContent(clientLog);
                }

                await StoreLogItemAsync(clientLog);
            }
            catch (Exception exceptionDuringLog)
            {
                // Nothing we can do here, don't want an exception while logging to cause a loop
                Logger.Warning(this, "Exception during LogAsync: {0}", exceptionDuringLog);
            }
        }

        /// <summary>
        /// Unlike LogAsync, this has no try/catch, so a failure while building the item reaches the
        /// caller. Save failures are still absorbed inside StoreLogItemAsync. Informational items
        /// get no Hash and no Type entry.
        /// </summary>
        public async Task LogInfoAsync(string information, ErrorCategory category, string stackTrace = null, params KeyValuePair<string, string>[] otherInfoItems)
        {
            string timeStampOfLogItem = DateTime.UtcNow.ToString("u");

            var clientLog = this.CreateClientLogItem(information, category, timeStampOfLogItem, stackTrace, otherInfoItems);
            await this.StoreLogItemAsync(clientLog);
        }

        /// <summary>
        /// Each loaded item carries the "Filename" context entry it was saved with, which
        /// RemoveStoredErrorsAsync needs in order to delete it.
        /// </summary>
        public async Task<IList<ClientLogItem>> ReadStoredErrorsAsync()
        {
            return await this._serialiser.LoadAllAsync<ClientLogItem>(ErrorSubmissionFolder);
        }

        public async Task RemoveStoredErrorsAsync(IList<ClientLogItem> errors)
        {
            // A null or empty list does nothing.
            if (errors == null || errors.Count == 0)
            {
                return;
            }

            foreach (var error in errors)
            {
                // An item without a Filename is skipped with a warning, and the debugger breaks
                // only when one is attached. The remaining items are still deleted.
                if (error.Context != null && error.Context.ContainsKey("Filename"))
                {
                    await this._serialiser.DeleteAsync(Path.Combine(ErrorSubmissionFolder, error.Context["Filename"]), false);
                }
                else
                {
                    Logger.Warning(this, "Cannot remove stored error, no filename in context");
                    if (Debugger.IsAttached)
                    {
                        Debugger.Break();
                    }
                }
            }
        }

        /// <summary>
        /// Manufacturer and model are always added, with empty strings in place of nulls, while the
        /// other identifiers are added only when non-empty. Dictionary.Add throws on a duplicate
        /// key, so a LoggingInfo key that clashes with an earlier one stops the copying, and the
        /// exception message is recorded as DeviceIdentifiersError.
        /// </summary>
        private void AddDeviceIdentifiers(ClientLogItem item)
        {
            try
            {
                item.Context.Add("ManufacturerName", this._deviceDetails.ManufacturerName ?? string.Empty);
                item.Context.Add("DeviceName", this._deviceDetails.ModelName ?? string.Empty);
                if (!string.IsNullOrEmpty(this._deviceDetails.Mcc))
                {
                    item.Context.Add("Mcc", this._deviceDetails.Mcc);
                }
                if (!string.IsNullOrEmpty(this._deviceDetails.Mnc))
                {
                    item.Context.Add("Mnc", this._deviceDetails.Mnc);
                }
                if (!string.IsNullOrEmpty(this._deviceDetails.Imei))
                {
                    item.Context.Add("Imei", this._deviceDetails.Imei);
                }
                if (!string.IsNullOrEmpty(this._deviceDetails.DeviceIdentifier))
                {
                    item.Context.Add("DeviceId", this._deviceDetails.DeviceIdentifier);
                }
                if (!string.IsNullOrEmpty(this._deviceDetails.OSVersion))
                {
                    item.Context.Add("OS", this._deviceDetails.OSVersion);
                }
                foreach (var kvp in this._deviceDetails.LoggingInfo)
                {
                    item.Context.Add(kvp.Key, kvp.Value);
                }
            }
            catch (Exception ex)
            {
                item.Context.Add("DeviceIdentifiersError", ex.Message);
            }
        }
        
        /// <summary>
        /// Two items with the same message and outer stack trace get the same Hash, and a null
        /// stack trace adds nothing to the hashed text. If hashing throws or returns an empty
        /// value, the Hash key is left out.
        /// </summary>
        private void AddErrorHash(ClientLogItem item)
        {
            string hash = null;

            try
            {
                hash = this._hasher.HashSHA1String(item.Message + item.StackTrace);
            }
            catch (Exception ex)
            {
                Logger.Warning(this, "Exception when generating error hash: {0}", ex.ToString());
            }

            if (!string.IsNullOrEmpty(hash))
            {
                item.Context.Add("Hash", hash);
            }
        }

        private void AddLogContent(ClientLogItem item)
        {
            string log = Logger.LoggerInstance.GetContent(25);
            // Whitespace-only buffer content is skipped, so the stack trace is not padded with
            // empty lines.
            if (!string.IsNullOrWhiteSpace(log))
            {
                item.StackTrace += System.Environment.NewLine + System.Environment.NewLine + log;
            }
        }

        /// <summary>
        /// Each otherInfo key is added with Add, so a key that repeats one of the standard context
        /// keys, such as "Filename" or "Type", throws. LogAsync catches that, and the item is then
        /// never stored. Null values become empty strings.
        /// </summary>
        private ClientLogItem CreateClientLogItem(Exception exception, ErrorCategory category, bool fatal, string timeOfException, IEnumerable<KeyValuePair<string, string>> otherInfo)
        {
            var log = this.CreateClientLogItem(exception, category, fatal, timeOfException);

            foreach (KeyValuePair<string, string> info in otherInfo)
            {
                log.Context.Add(info.Key, info.Value ?? string.Empty);
            }

            return log;
        }

        /// <summary>
        /// A fatal flag maps to Error severity, and anything else to Handled. The message is the
        /// name given by GetNameForErrorLog, then ": ", then the exception's own message.
        /// </summary>
        private ClientLogItem CreateClientLogItem(Exception exception, ErrorCategory category, bool fatal, string timeOfException)
        {
            var log = new ClientLogItem
            {
                Category = category.ToString(),
                Client = this._clientDetails.Identifier,
                Version = this._clientDetails.Version,
                Message = exception.GetNameForErrorLog() + ": " + exception.Message,
                Severity = fatal ? ClientLogSeverity.Error : ClientLogSeverity.Handled,
                StackTrace = exception.StackTrace,
                Date = ServerTime.UtcNow,
                Context = this.CreateLogContext(timeOfException, exception)
            };

            this.AddDeviceIdentifiers(log);
            this.AddErrorHash(log);

            return log;
        }

        /// <summary>
        /// Informational variant with Information severity and no hash. A null otherInfo is
        /// tolerated here, unlike in the exception overload.
        /// </summary>
        private ClientLogItem CreateClientLogItem(string message, ErrorCategory category, string timeOfException, string stacktrace, IEnumerable<KeyValuePair<string, string>> otherInfo)
        {
            const ClientLogSeverity InformationLevelSeverity = ClientLogSeverity.Information;

            var log = new ClientLogItem
            {
                Category = category.ToString(),
                Client = this._clientDetails.Identifier,
                Version = this._clientDetails.Version,
                Message = message,
                Severity = InformationLevelSeverity,
                StackTrace = stacktrace,
                Date = ServerTime.UtcNow,
                Context = this.CreateLogContext(timeOfException)
            };

            this.AddDeviceIdentifiers(log);

            if (otherInfo != null)
            {
                foreach (KeyValuePair<string, string> info in otherInfo)
                {
                    log.Context.Add(info.Key, info.Value ?? string.Empty);
                }
            }

            return log;
        }

        /// <summary>
        /// A fresh GUID in "N" format (32 hex digits, no hyphens) plus ".exception" gives each item
        /// its own file, so a save never overwrites an earlier report. The Type entry is added only
        /// when an exception is supplied.
        /// </summary>
        private Dictionary<string, string> CreateLogContext(string timeOfException, Exception exception = null)
        {
            var context = new Dictionary<string, string>
                                  {
                                      { "Filename", Guid.NewGuid().ToString("N") + ExceptionExtension },
                                      { "TimeOfException", timeOfException },
                                      { "SessionId", this._analyticsProperties.SessionId },
                                      { "CurrentPage", this._navigationCurrentPage.CurrentPage.HasValue ? this._navigationCurrentPage.CurrentPage.Value.ToString() : NavigationPage.Unknown.ToString() },
                                      { "UserId", this._account.Id },
                                      { "UserState", this._account.AccountState.ToString() },
                                      { "Territory", this._clientSettings.CountryCode },
                                      { "ProcessType", this._clientDetails.IsBackgroundProcess ? "background" : "foreground" },
                                      { "BuildType", "LIVE" },
                                  };

            if (exception != null)
            {
                context.Add("Type", exception.GetType().Name);
            }

            return context;
        }

        /// <summary>
        /// The file path comes from the item's Filename entry, so an item without one throws here,
        /// before the try block.
        /// </summary>
        private async Task StoreLogItemAsync(ClientLogItem logItem)
        {
            bool success = false;

            string path = Path.Combine(ErrorSubmissionFolder, logItem.Context["Filename"]);

            try
            {
                // Serialise the file - need to await first to make sure that all the delete operations complete before we attempt to write
                await this._fileOperations.CreateDirectoryIfDoesntExistAsync(ErrorSubmissionFolder);
                await this._serialiser.SaveAsync(path, logItem);
                success = true;
            }
            catch (Exception serialisingException)
            {
                Logger.Warning(this, "Error during log serialisation: {0}", serialisingException);
            }

            // Any failure in creating the folder or saving leads to deleting the path, so a partly
            // written file is not read back later as a duplicate or broken report.
            if (!success)
            {
                // Try to remove file if it exists - do not want to write duplicate logs in log submission
                await this._serialiser.DeleteAsync(path, false);
            }
        }
    }
}
