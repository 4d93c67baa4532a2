/*
 * Writes an exception and every exception nested inside it to separate files through the
 * serialiser, with each file named by a new GUID and the ".exception" extension. A recursive walk
 * follows InnerException and the InnerExceptions of an AggregateException, raising a tier number
 * by one at each level. It starts one save task per exception, and LogException waits for all of
 * them. Failures while building or saving a record are swallowed, so logging never throws back to
 * the caller.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading.Tasks;
using Nokia.Entertainment.Music.Client.Models.Application;
using Nokia.Music;
using Nokia.Music.Features.Platform;
using Nokia.Music.Private.Serialisation;
using Nokia.Music.Private.Types.ClientLogs;
using Nokia.Music.Types;

namespace Nokia.Entertainment.Music.Client.Models.Errors
{
    sealed class ExceptionLogger : IExceptionLogger
    {
        private readonly IDeviceIdentifier _deviceIdentifier;
        private readonly ISerialiser _serialiser;
        private readonly IVersionModel _versionModel;

        /// <summary>
        /// The spelling of this public field is used as it stands; other code may match files by
        /// this suffix.
        /// </summary>
        public static readonly string Extention = ".exception";

        public ExceptionLogger(ISerialiser serialiser, IVersionModel versionModel, IDeviceIdentifier deviceIdentifier)
        {
            if (serialiser == null)
                throw new ArgumentNullException("serialiser");
            _serialiser = serialiser;

            if (versionModel == null)
                throw new ArgumentNullException("versionModel");
            _versionModel = versionModel;

            if (deviceIdentifier == null)
                throw new ArgumentNullException("deviceIdentifier");
            _deviceIdentifier = deviceIdentifier;
        }

        /// <summary>
        /// Save failures cannot fault the combined wait, because each file task catches its own
        /// exceptions.
        /// </summary>
        public async Task LogException(Exception ex)
        {
            // Each exception and inner exception will be logged to a new file
            // Parsing this data is easier (for backend) this way rather than XML or JSON
            var logTasks = new List<Task>();
            LogExceptionCore(logTasks, ex, 0);
            await Task.WhenAll(logTasks);
        }

        /// <summary>
        /// The tier records depth. For example, an exception wrapping one inner exception that
        /// wraps another is logged at tiers 0, 1 and 2.
        /// </summary>
        private void LogExceptionCore(List<Task> logTasks, Exception ex, int tier)
        {
            // Bottom of loop
            if (ex == null)
                return;

            // Log the core exception
            logTasks.Add(CreateLogFileAsync(ex, tier));

            // Log the inner exception
            var innerException = ex.InnerException;
            if (innerException != null)
            {
                LogExceptionCore(logTasks, innerException, tier + 1);
            }

            var aggregateException = ex as AggregateException;

            if (aggregateException != null)
            {
                var innerExceptions = aggregateException.InnerExceptions;
                // If the collection is null, this returns before visiting the aggregated
                // exceptions; the inner exception above has already been walked.
                if (innerExceptions == null) return;

                foreach (var aggregatedException in innerExceptions)
	            {
                    LogExceptionCore(logTasks, aggregatedException, tier + 1);
	            }
            }
        }

        /// <summary>
        /// A new GUID name per file keeps parallel saves from colliding; any serialiser or build
        /// error is dropped, and that exception is lost.
        /// </summary>
        private async Task CreateLogFileAsync(Exception ex, int tier)
        {
            try
            {
                var fileName = Guid.NewGuid().ToString("N") + Extention;

                var logData = CreateClientLogItem(ex, tier);

                await _serialiser.SaveAsync(fileName, logData).ConfigureAwait(false);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// The two try blocks are separate so that a stack trace is still kept if a later field
        /// throws; a partly filled item is returned rather than nothing.
        /// </summary>
        private ClientLogItem CreateClientLogItem(Exception ex, int tier)
        {
            var clientLogItem = new ClientLogItem();

            try
            {
                clientLogItem.StackTrace = ex.StackTrace;
            }
            catch (Exception)
            {
            }

            try
            {
                clientLogItem.Category = "ExceptionLogger";
                clientLogItem.Client = UserEventClientType.Windows8Tablet.ToString();
                clientLogItem.Version = _versionModel.PackageVersion.ToString();

                clientLogItem.Message = string.Format("{0}: {1}: {2}", ex.Message, ex.HResult, ex.GetType().Name);
                clientLogItem.Severity = ClientLogSeverity.Error;
                clientLogItem.Date = ServerTime.UtcNow;

                var context = new Dictionary<string, string>();

                context["source"] = ex.Source;
                context["name"] = ex.GetType().Name;
                // Formats the HResult as eight uppercase hex digits of its unsigned bits, so
                // -2146233088 becomes "0x80131500".
                context["hresult"] = string.Format("0x{0:X8}", ex.HResult);

                context["isNokiaDevice"] = _deviceIdentifier.IsNokiaDevice.ToString();
                context["serialNumber"] = _deviceIdentifier.SerialNumber;
                context["deviceId"] = _deviceIdentifier.DeviceId;

                // The invariant culture keeps the tier digits the same on every device locale.
                context["tier"] = tier.ToString(CultureInfo.InvariantCulture);

                clientLogItem.Context = context;
            }
            catch (Exception)
            {
            }

            return clientLogItem;
        }
    }
}
