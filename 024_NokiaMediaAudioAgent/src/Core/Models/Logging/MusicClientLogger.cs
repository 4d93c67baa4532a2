/*
 * Records exceptions and informational messages as ClientLogItem records, and writes each record
 * to its own file in the ErrorSubmissions folder through the injected serialiser. Log splits an
 * AggregateException into its inner exceptions, one at a time. For each remaining exception it
 * builds a record, folds up to ten inner-exception stack traces into it, adds a SHA-1 hash of
 * message plus trace, and then stores it. Every record carries a UTC timestamp, the category, the
 * client tag, the app version and device details. The constructor creates the folder before any
 * record is written, and Log swallows every failure.
 */
using Newtonsoft.Json;
using Nokia.Music.Private.Types.ClientLogs;
using Nokia.Utilities.Logging;
using Nokia.Utilities.Phone.Device;
using Nokia.Utilities.Serialisation;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Net.Http;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Nokia.Media.AudioAgent.Core.Models.Version;

namespace Nokia.Media.AudioAgent.Core.Models.Logging
{
    public class MusicClientLogger : IMusicClientLogger
    {
        public static readonly string ExceptionFilePattern = ErrorSubmissionFolder + Path.AltDirectorySeparatorChar + "*" + ExceptionExtension;

        private const string ClientIdentifier = "MusicWP8";
        
        private const string ErrorSubmissionFolder = "ErrorSubmissions";

        private const string ExceptionExtension = ".ExceptionLogItem";

        private readonly IClientSharedSettingsProvider _clientSharedSettingsProvider;

        private readonly IDeviceIdentifiers _deviceIdentifiers;

        private readonly ISerialiser _serialiser;

        private readonly IVersionModel _versionModel;

        public MusicClientLogger(IVersionModel versionModel, ISerialiser serialiser, IDeviceIdentifiers deviceIdentifiers,
            IClientSharedSettingsProvider clientSharedSettingsProvider)
        {
            _versionModel = versionModel;
            _serialiser = serialiser;
            _deviceIdentifiers = deviceIdentifiers;
            _clientSharedSettingsProvider = clientSharedSettingsProvider;

            // Creating the folder here means later Serialise calls have a target; if a write
            // fails, StoreLogItem deletes the file and the record is silently lost.
            _serialiser.EnsureFolderExists(ErrorSubmissionFolder);
        }

        public void Log(Exception ex, ClientLogCategory category, bool fatal = false, params KeyValuePair<string, string>[] otherInfo)
        {
            try
            {
                var aggregateException = ex as AggregateException;
                // The aggregate itself produces no record; each inner exception is logged
                // separately with the same category, fatal flag and extra info, and nested
                // aggregates recurse again.
                if (aggregateException != null && aggregateException.InnerExceptions != null)
                {
                    foreach (var innerException in aggregateException.InnerExceptions)
                    {
                        Log(innerException, category, fatal, otherInfo);
                    }
                }
                else
                {
                    var logItems = new List<ClientLogItem>();

                    // Formatting with the invariant culture keeps the timestamp layout independent
                    // of the device's locale.
                    var timeOfException = DateTime.UtcNow.ToString(CultureInfo.InvariantCulture);

                    var clientLogItem = CreateClientLogItem(ex, category, fatal, timeOfException, otherInfo, false);

                    // Add stack traces from inner exceptions
                    if (ex.InnerException != null)
                    {
                        // The builder starts with the outer exception's trace, so inner blocks are
                        // appended after it.
                        var stackTraceBuilder = new StringBuilder(clientLogItem.StackTrace);

                        var level = 0;

                        // Walks at most ten levels down the InnerException chain; with a chain of
                        // twelve, only the first ten are appended.
                        for (var inner = ex.InnerException; inner != null && level < 10; inner = inner.InnerException, level++)
                        {
                            stackTraceBuilder.AppendLine();
                            stackTraceBuilder.AppendLine();
                            stackTraceBuilder.AppendFormat("INNER EXCEPTION: {0} {1}{2}", inner.GetType().Name, inner.Message,
                                Environment.NewLine);

                            // Inner exceptions that were never thrown have no stack trace; only
                            // their type and message line is kept.
                            if (inner.StackTrace != null)
                            {
                                stackTraceBuilder.Append(inner.StackTrace);
                            }
                        }

                        stackTraceBuilder.AppendLine(clientLogItem.StackTrace);
                        clientLogItem.StackTrace = stackTraceBuilder.ToString();
                    }

                    // Hashing happens after the inner traces are merged, so the hash covers the
                    // full combined text; an identical message and trace always give an identical
                    // hash.
                    AddErrorHash(clientLogItem);
                    logItems.Add(clientLogItem);

                    StoreLogItems(logItems);
                }
            }
            catch
            {
            }
        }

        public Task LogAsync(Exception ex, ClientLogCategory category, bool fatal = false, params KeyValuePair<string, string>[] otherInfo)
        {
            // Runs Log on the thread pool; because Log catches everything, the returned task
            // completes without a fault.
            return Task.Run(() => Log(ex, category, fatal, otherInfo));
        }

        /// <summary>
        /// There is no try/catch here, so an exception raised while building the record reaches the
        /// caller. For example, an extra key such as "TimeOfException" collides with an existing
        /// Context key and makes Dictionary.Add throw.
        /// </summary>
        public void LogInfo(string message, ClientLogCategory category, string stackTrace, params KeyValuePair<string, string>[] otherInfoItems)
        {
            List<ClientLogItem> logItems = new List<ClientLogItem>();

            string timeOfException = DateTime.UtcNow.ToString(CultureInfo.InvariantCulture);

            ClientLogItem logItem = CreateClientLogItem(message, category, timeOfException, stackTrace, otherInfoItems);

            logItems.Add(logItem);

            StoreLogItems(logItems);
        }

        public Task LogInfoAsync(string message, ClientLogCategory category, string stackTrace, params KeyValuePair<string, string>[] otherInfoItems)
        {
            return Task.FromResult<object>(null);
        }

        private static string CreateLogItemPath()
        {
            // The "N" format gives 32 hex digits without hyphens, so each record gets its own file
            // name.
            var fileName = Guid.NewGuid().ToString("N") + ExceptionExtension;
        
            return Path.Combine(ErrorSubmissionFolder, fileName);
        }

        private void AddDeviceIdentifiers(ClientLogItem item)
        {
            try
            {
                // Nulls become empty strings, so every device key is present even when a value is
                // unknown.
                item.Context.Add(ClientLogItemKeys.ManufacturerKey, _deviceIdentifiers.Manufacturer ?? String.Empty);
                item.Context.Add(ClientLogItemKeys.DeviceNameKey, _deviceIdentifiers.Model ?? String.Empty);
                item.Context.Add(ClientLogItemKeys.HardwareVersionKey, _deviceIdentifiers.HardwareVersion ?? String.Empty);
                item.Context.Add(ClientLogItemKeys.FirmwareVersionKey, _deviceIdentifiers.FirmwareVersion ?? String.Empty);
                item.Context.Add(ClientLogItemKeys.MccKey, _deviceIdentifiers.Mcc ?? String.Empty);
                item.Context.Add(ClientLogItemKeys.MncKey, _deviceIdentifiers.Mnc ?? String.Empty);
                var clientSharedSettings = _clientSharedSettingsProvider.Get();
                // The IMEI is added only when shared settings exist and SecondaryRecordingLevel is
                // true.
                if (clientSharedSettings != null && clientSharedSettings.SecondaryRecordingLevel)
                {
                    item.Context.Add(ClientLogItemKeys.ImeiKey, _deviceIdentifiers.Imei ?? String.Empty);
                }
            }
            catch (Exception)
            {
                // Keys added before the failure stay in place; this marker key, with an empty
                // value, records that the list is incomplete.
                item.Context.Add(ClientLogItemKeys.DeviceIdentifiersErrorKey, string.Empty);
            }
        }

        [Conditional("DEBUG")]
        [Conditional("LOGGING_ENABLED")]
        private void AddLogContent(ClientLogItem item)
        {
            string logContent = Logger.LoggerInstance.GetContent(25);

            if (!string.IsNullOrWhiteSpace(logContent))
            {
                item.StackTrace = item.StackTrace + Environment.NewLine + Environment.NewLine + logContent;
            }
        }

        private void AddErrorHash(ClientLogItem item)
        {
            // A null StackTrace concatenates as an empty string, so the hash is then taken over
            // the message alone.
            var bytes = Encoding.UTF8.GetBytes(item.Message + item.StackTrace);

            var sha1 = new SHA1Managed();
            byte[] hashResult = sha1.ComputeHash(bytes);

            // BitConverter yields "AB-CD-…"; removing the hyphens leaves 40 uppercase hex
            // characters for the 20-byte SHA-1. The literal matches ClientLogItemKeys.HashKey.
            item.Context.Add("Hash", BitConverter.ToString(hashResult).Replace("-", string.Empty));
        }

        private ClientLogItem CreateClientLogItem(Exception exception, ClientLogCategory category, bool fatal, string timeOfException,
            IEnumerable<KeyValuePair<string, string>> otherInfo, bool includeLogContent)
        {
            var logItem = CreateClientLogItem(exception, category, fatal, timeOfException, includeLogContent);

            // Extra info is added after the device identifiers; a duplicate key makes
            // Dictionary.Add throw, and Log's catch then drops the whole record.
            foreach (var item in otherInfo)
            {
                logItem.Context.Add(item.Key, item.Value ?? String.Empty);
            }

            return logItem;
        }

        private ClientLogItem CreateClientLogItem(Exception exception, ClientLogCategory category, bool fatal, string timeOfException,
            bool includeLogContent)
        {
            // GetType() concatenates as the namespace-qualified name, giving e.g.
            // "System.InvalidOperationException: message". A fatal exception is recorded as Error,
            // and anything else as Warning.
            var logItem = new ClientLogItem
            {
                Category = category.ToString(),
                Client = ClientIdentifier,
                Version = _versionModel.Version,
                Message = exception.GetType() + ": " + exception.Message,
                Severity = fatal ? ClientLogSeverity.Error : ClientLogSeverity.Warning,
                StackTrace = exception.StackTrace,
                Context = new Dictionary<string, string>
                {
                    { ClientLogItemKeys.TimeOfExceptionKey, timeOfException },
                }
            };

            // Device details are added before the caller's extra info, so a caller key that
            // repeats one of them causes the duplicate-key failure.
            AddDeviceIdentifiers(logItem);

            return logItem;
        }

        private ClientLogItem CreateClientLogItem(string message, ClientLogCategory category, string timeOfException,
            string stacktrace, IEnumerable<KeyValuePair<string, string>> otherInfo)
        {
            // Informational records always get Information severity and take the stack trace text
            // exactly as the caller passed it.
            var logItem = new ClientLogItem
            {
                Category = category.ToString(),
                Client = ClientIdentifier,
                Version = _versionModel.Version,
                Message = message,
                Severity = ClientLogSeverity.Information,
                StackTrace = stacktrace,
                Context = new Dictionary<string, string>
                {
                    { ClientLogItemKeys.TimeOfExceptionKey, timeOfException },
                }
            };

            AddDeviceIdentifiers(logItem);

            foreach (var item in otherInfo)
            {
                logItem.Context.Add(item.Key, item.Value ?? String.Empty);
            }

            return logItem;
        }

        private void StoreLogItem(ClientLogItem logItem)
        {
            var logItemPath = CreateLogItemPath();

            try
            {
                // Each record is written to a fresh path, so earlier files are never overwritten.
                _serialiser.Serialise(logItemPath, logItem);
            }
            catch (Exception)
            {
                // On a failed write, the possibly partial file is removed and the error is not
                // rethrown, so callers never see storage failures.
                _serialiser.TryDestroy(logItemPath);
            }
        }

        private void StoreLogItems(IEnumerable<ClientLogItem> items)
        {
            foreach (var item in items)
            {
                StoreLogItem(item);
            }
        }
    }

    /// <summary>
    /// Holds a context key name that callers can pass in otherInfo to attach an explanatory
    /// description.
    /// </summary>
    public class ClientLoggerCustomParameters
    {
        public const string DescriptionKey = "ExplanatoryDescription";
    }

    /// <summary>
    /// Key names used in a record's Context dictionary; the device keys are filled by
    /// AddDeviceIdentifiers and TimeOfExceptionKey by both record builders.
    /// </summary>
    public class ClientLogItemKeys
    {
        public const string Culture = "CurrentCulture";

        public const string DeviceIdentifiersErrorKey = "DeviceIdentifiersErrorKey";

        public const string DeviceNameKey = "DeviceName";

        public const string FailedNavigationUriKey = "FailedNavigationUri";

        public const string FirmwareVersionKey = "DeviceFirmwareVersion";

        public const string GroupIdentifierKey = "Group";

        public const string GroupIndexKey = "GroupIndex";

        public const string HardwareVersionKey = "DeviceHardwareVersion";

        public const string ImeiKey = "Imei";

        public const string ManufacturerKey = "DeviceManufacturer";

        public const string MccKey = "Mcc";

        public const string MncKey = "Mnc";

        public const string TimeOfExceptionKey = "TimeOfException";

        public const string HashKey = "Hash";
    }
}
