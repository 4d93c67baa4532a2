/*
 * Turns exceptions and informational messages into ClientLogItem records and saves each one as its
 * own file in the ErrorSubmissions folder through the serialiser. Every record carries client,
 * session, navigation and device context, and exception records also carry account details and a
 * content hash. LogAsync splits aggregate exceptions into separate records, appends the inner
 * exception chain, and swallows any failure of its own as a warning. Stored records are later read
 * back together and removed through the file name held in each record's Context, so the Filename
 * entry written at creation must survive the save.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using Nokia.Music.Features.Account;
using Nokia.Music.Features.Analytics;
using Nokia.Music.Features.Analytics.Collectors;
using Nokia.Music.Features.ClientSpecific;
using Nokia.Music.Features.Diagnostics;
using Nokia.Music.Features.Utilities.Logging;
using Nokia.Music.Features.Utilities.Timers;
using ServerTime = Nokia.Music.Features.Utilities.Timers.ServerTime; // not System.ServerTime
using Nokia.Music.Private.Types.ClientLogs;

namespace Nokia.Music.Features.Errors
{
    public class ErrorLogStore : IErrorLogStore
    {

        /// <summary>
        /// Relative folder shared by saving, loading and deleting; all three must use the same
        /// value for stored records to be found again.
        /// </summary>
        private const string ErrorSubmissionFolder = "ErrorSubmissions";
        /// <summary>
        /// Appended to a GUID in "N" format, giving 32 hex digits followed by ".exception".
        /// </summary>
        private const string ExceptionExtension = ".exception";
		
        private readonly IClientDetails _clientDetails;
        private readonly IDeviceDetails _deviceDetails;
        private readonly IExtendedSerialiser _serialiser;
        private readonly IHasher _hasher;
        private readonly IEnhancedLogging _enhancedLogging;
        private readonly IAnalyticsProperties _analyticsProperties;
        private readonly INavigationAnalyticsCollector _navigationAnalytics;
        private readonly IFileOperations _fileOperations;
        private readonly IAccount _account;

        public ErrorLogStore(IExtendedSerialiser serialiser, IFileOperations fileOperations,
                             IClientDetails clientDetails, IDeviceDetails deviceDetails,
                             IHasher hasher, IEnhancedLogging enhancedLogging,
                             IAnalyticsProperties analyticsProperties, INavigationAnalyticsCollector navigationAnalytics,
                             IAccount account)
        {
            _serialiser = serialiser;
            _fileOperations = fileOperations;
            _clientDetails = clientDetails;
            _deviceDetails = deviceDetails;
            _hasher = hasher;
            _enhancedLogging = enhancedLogging;
            _analyticsProperties = analyticsProperties;
            _navigationAnalytics = navigationAnalytics;
            _account = account;
        }

        /// <summary>
        /// ex must not be null, because ex.ToString() runs before the try block and would throw
        /// straight to the caller.
        /// </summary>
        public async Task LogAsync(Exception ex, ErrorCategory category, bool fatal, params KeyValuePair<string, string>[] otherInfo)
        {

            Logger.Error(this, ex.ToString());
            try
            {
                // The aggregate itself is never stored; each inner exception gets its own record
                // with the same category, fatal flag and otherInfo, and nested aggregates recurse
                // again. Each record gets its own file because every call makes a new GUID.
                var aggregateException = ex as AggregateException;
                if (aggregateException != null && aggregateException.InnerExceptions != null)
                {
                    // lets log all the errors.
                    foreach (var e in aggregateException.InnerExceptions)
                    {
                        await LogAsync(e, category, fatal, otherInfo);
                    }
                    return;
                }

                // Taken from the local clock as text, separately from Date, which comes from
                // ServerTime.
                string timeOfException = DateTime.UtcNow.ToString("u");

                // The Hash is computed inside this call from Message and the outer StackTrace
                // only, so the inner chain and log content appended below never change it.
                var logItem = CreateClientLogItem(ex, category, fatal, timeOfException, otherInfo);

                // Appends one "INNER EXCEPTION: TypeName Message" section per inner exception,
                // followed by its trace. For example, ex wrapping A, which wraps B, produces an A
                // section and then a B section.
                if (ex.InnerException != null)
                {
                    var builder = new System.Text.StringBuilder(logItem.StackTrace);
                    int innerExceptionCount = 0;
                    Exception innerException;
                    // The counter caps the walk at 10 inner exceptions, so a deeper chain is cut
                    // off.
                    for (innerException = ex.InnerException; innerException != null && innerExceptionCount < 10; innerException = innerException.InnerException, innerExceptionCount++)
                    {
                        // The blank-line separator is added only when something precedes it; a
                        // null outer StackTrace gives an empty builder, so the first section
                        // starts at the top.
                        if (builder.Length > 0)
                        {
                            builder.AppendLine();
                            builder.AppendLine();
                        }
                        builder.AppendFormat("INNER EXCEPTION: {0} {1}{2}", innerException.GetType().Name, innerException.Message, System.Environment.NewLine);
                        if (innerException.StackTrace != null)
                            builder.Append(innerException.StackTrace);
                    }
                    builder.AppendLine(logItem.StackTrace);
                    logItem.StackTrace = builder.ToString();
                }

                // Runs after hashing, so the appended logger content does not affect Hash.
                if (_enhancedLogging.IsEnhancedLoggingEnabled)
                {
                    AddLogContent(logItem);
                }
                await StoreLogItemAsync(logItem);
            }
            catch (Exception e)
            {
                // Catches everything, including ArgumentException from a duplicate context key, so
                // such an item is silently not stored and callers of LogAsync never see the
                // failure.
                Logger.Warning(this, "Exception during LogAsync: {0}", e);
            }
        }

        /// <summary>
        /// There is no try/catch here, so a duplicate key in otherInfoItems, or a failing delete in
        /// StoreLogItemAsync, propagates to the caller.
        /// </summary>
        public async Task LogInfoAsync(string message, ErrorCategory category, string stackTrace, params KeyValuePair<string, string>[] otherInfoItems)
        {
            string timeOfException = DateTime.UtcNow.ToString("u");
            var logItem = CreateClientLogItem(message, category, timeOfException, stackTrace, otherInfoItems);
            await StoreLogItemAsync(logItem);
        }

        public async Task<IList<ClientLogItem>> ReadStoredErrorsAsync()
        {
            // Each loaded item still holds its Context["Filename"], which RemoveStoredErrorsAsync
            // needs in order to delete it.
            return await _serialiser.LoadAllAsync<ClientLogItem>(ErrorSubmissionFolder);
        }

        public async Task RemoveStoredErrorsAsync(IList<ClientLogItem> errors)
        {
            // A null or empty list does nothing.
            if (errors != null && errors.Count > 0)
            {
                foreach (var error in errors)
                {
                    // An item without a Filename cannot be mapped back to its file; it is skipped
                    // with a warning, breaking into an attached debugger, and the loop continues.
                    if (error.Context != null && error.Context.ContainsKey("Filename"))
                        await _serialiser.DeleteAsync(Path.Combine(ErrorSubmissionFolder, error.Context["Filename"]), false);
                    else
                    {
                        Logger.Warning(this, "Cannot remove stored error, no filename in context");
                        if (System.Diagnostics.Debugger.IsAttached)
                            System.Diagnostics.Debugger.Break();
                    }
                }
            }
        }

        /// <summary>
        /// Manufacturer and model are always added, as empty strings when null; the other values
        /// are added only when non-empty. If an exception occurs, for example a LoggingInfo key
        /// colliding with an existing key, the remaining identifiers are skipped, the ones already
        /// added stay, and the message is recorded under DeviceIdentifiersError.
        /// </summary>
        private void AddDeviceIdentifiers(ClientLogItem item)
        {
            try
            {
                item.Context.Add("ManufacturerName", _deviceDetails.ManufacturerName ?? string.Empty);
                item.Context.Add("DeviceName", _deviceDetails.ModelName ?? string.Empty);

                if (!string.IsNullOrEmpty(_deviceDetails.Mcc))
                {
                    item.Context.Add("Mcc", _deviceDetails.Mcc);
                }

                if (!string.IsNullOrEmpty(_deviceDetails.Mnc))
                {
                    item.Context.Add("Mnc", _deviceDetails.Mnc);
                }

                if (!string.IsNullOrEmpty(_deviceDetails.Imei))
                {
                    item.Context.Add("Imei", _deviceDetails.Imei);
                }

                if (!string.IsNullOrEmpty(_deviceDetails.DeviceIdentifier))
                {
                    item.Context.Add("DeviceId", _deviceDetails.DeviceIdentifier);
                }

                if (!string.IsNullOrEmpty(_deviceDetails.OSVersion))
                {
                    item.Context.Add("OS", _deviceDetails.OSVersion);
                }

                foreach (KeyValuePair<string, string> loggingInfo in _deviceDetails.LoggingInfo)
                {
                    item.Context.Add(loggingInfo.Key, loggingInfo.Value);
                }
            }
            catch (Exception ex)
            {
                item.Context.Add("DeviceIdentifiersError", ex.Message);
            }
        }

        private void AddErrorHash(ClientLogItem item)
        {
            string hash = null;
            try
            {
                // A null StackTrace concatenates as empty, so records with the same message and
                // trace get the same hash value.
                hash = _hasher.HashSHA1String(item.Message + item.StackTrace);
            }
            catch (Exception ex)
            {
                Logger.Warning(this, "Exception when generating error hash: {0}", ex);
            }
            // When hashing fails or returns nothing, the record is kept without a Hash entry.
            if (!string.IsNullOrEmpty(hash)) item.Context.Add("Hash", hash);
        }

        private void AddLogContent(ClientLogItem item)
        {
            // Appends a blank line and then the logger content only when that content is not
            // blank.
            string logsContent = Logger.LoggerInstance.GetContent(25);
            if (!string.IsNullOrWhiteSpace(logsContent))
                item.StackTrace = item.StackTrace + System.Environment.NewLine + System.Environment.NewLine + logsContent;
        }

        /// <summary>
        /// otherInfo is added after the built-in keys, so a caller key such as "Filename" or "Hash"
        /// makes Dictionary.Add throw; null values are stored as empty strings.
        /// </summary>
        private ClientLogItem CreateClientLogItem(Exception exception, ErrorCategory category, bool fatal, string timeOfException, IEnumerable<KeyValuePair<string, string>> otherInfo)
        {
            var item = CreateClientLogItem(exception, category, fatal, timeOfException);
            foreach (var info in otherInfo)
            {
                item.Context.Add(info.Key,  info.Value ?? string.Empty);
            }
            return item;
        }

        /// <summary>
        /// Message joins the full type name and the message, for example
        /// "System.InvalidOperationException: Operation is not valid". A missing CurrentPage is
        /// recorded as NavigationPage.Unknown.
        /// </summary>
        private ClientLogItem CreateClientLogItem(Exception exception, ErrorCategory category, bool fatal, string timeOfException)
        {
            var item = new ClientLogItem
            {
                Category = category.ToString(),
                Client = _clientDetails.Identifier,
                Version = _clientDetails.Version,
                Message = exception.GetType().ToString() + ": " + exception.Message,
                Severity = fatal ? ClientLogSeverity.Fatal : ClientLogSeverity.Error,
                StackTrace = exception.StackTrace,
                Date = ServerTime.UtcNow,
                Context = new Dictionary<string, string>
                {
                    {"Filename", Guid.NewGuid().ToString("N") + ExceptionExtension},
                    {"TimeOfException", timeOfException},
                    {"Type", exception.GetType().Name},
                    {"SessionId", _analyticsProperties.SessionId},
                    {"CurrentPage", _navigationAnalytics.CurrentPage == null? Features.UserHistory.Schema.NavigationPage.Unknown.ToString() : _navigationAnalytics.CurrentPage.Value.ToString() },
                    {"UserId", _account.Id },
                    {"UserState", _account.AccountState.ToString()}
                }
            };

            // Device identifiers are added before hashing, but the hash reads only Message and
            // StackTrace, so this order does not change its value.
            AddDeviceIdentifiers(item);
            AddErrorHash(item);

            return item;
        }

        /// <summary>
        /// Info records have Info severity and carry no Type, UserId, UserState or Hash entries.
        /// otherInfo is added after the device identifiers, so a key matching a device key throws.
        /// </summary>
        private ClientLogItem CreateClientLogItem(string message, ErrorCategory category, string timeOfException, string stacktrace, IEnumerable<KeyValuePair<string, string>> otherInfo)
        {
            var logItem = new ClientLogItem
            {
                Category = category.ToString(),
                Client = _clientDetails.Identifier,
                Version = _clientDetails.Version,
                Message = message,
                Severity = ClientLogSeverity.Info,
                StackTrace = stacktrace,
                Date = ServerTime.UtcNow,
                Context = new Dictionary<string, string>
                              {
                                  {"Filename", Guid.NewGuid().ToString("N") + ExceptionExtension},
                                  {"TimeOfException", timeOfException},
                                  {"SessionId", _analyticsProperties.SessionId},
                                  {"CurrentPage", _navigationAnalytics.CurrentPage == null? Features.UserHistory.Schema.NavigationPage.Unknown.ToString() : _navigationAnalytics.CurrentPage.Value.ToString() }
                              }
            };

            AddDeviceIdentifiers(logItem);
            foreach (var i in otherInfo)
                logItem.Context.Add(i.Key, i.Value ?? string.Empty);

            return logItem;
        }

        /// <summary>
        /// A failed create or save is logged as a warning and followed by a delete of the target,
        /// so a partly written file is not left where ReadStoredErrorsAsync would load it. That
        /// delete runs outside the try, so its own exception reaches the caller.
        /// </summary>
        private async Task StoreLogItemAsync(ClientLogItem logItem)
        {
            var fileSaved = false;
            // Every item built by CreateClientLogItem has a Filename entry, so this lookup does
            // not throw for them.
            var filename = Path.Combine(ErrorSubmissionFolder, logItem.Context["Filename"]);
            try
            {
                await _fileOperations.CreateDirectoryIfDoesntExistAsync(ErrorSubmissionFolder);
                await _serialiser.SaveAsync(filename, logItem);
                fileSaved = true;
            }
            catch (Exception e)
            {
                Logger.Warning(this, "Error during log serialisation: {0}", e);
            }

            if (!fileSaved)
            {
                await _serialiser.DeleteAsync(filename, false);
            }
        }
    }
}
