/*
 * Uploads error logs kept in the log store to the music service. Initialisation polls the network
 * every TimeToWaitInMs until it is available and then sends. SendNow sends at once. Each send
 * reads every stored item, uploads the whole batch, and removes the items only when the response
 * succeeds. Failed uploads therefore stay stored for the next send. IsFinished becomes true after
 * each send attempt, whatever its outcome.
 */
using GarvaTo.Features.ClientSpecific;
using GarvaTo.Features.Utilities;
using GarvaTo.Features.Utilities.Logging;
using Nokia.Music.Private.Types.ClientLogs;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Nokia.Music;

namespace GarvaTo.Features.Errors
{
    /// <summary>
    ///     Hooks up with object implementing IErrorLogStore to asynchronously send current collected logs to the service.
    /// </summary>
    public class ErrorLogProcessor : InitialisableLockBase, IErrorLogProcessor
    {
        /// <summary>
        /// Used only to check IsNetworkAvailable.
        /// </summary>
        private readonly IDeviceDetails _deviceNetworkInformation;
        private readonly IMusicClient _musicClient;
        private readonly IErrorLogStore _errorLogStore;

        public ErrorLogProcessor(IDispatcher dispatcher, IDeviceDetails deviceNetworkInformation, IMusicClient musicClient, IErrorLogStore errorLogStore)
            : base(dispatcher)
        {
            // Only this dependency is null-checked. The others are stored as given.
            if (deviceNetworkInformation == null)
            {
                throw new ArgumentNullException("deviceNetworkInformation");
            }

            _deviceNetworkInformation = deviceNetworkInformation;
            _musicClient = musicClient;
            _errorLogStore = errorLogStore;

            // Default polling interval of five seconds. Callers can change it before
            // initialisation.
            TimeToWaitInMs = 5000;
        }

        public bool IsFinished { get; private set; }

        public int TimeToWaitInMs { get; set; }

        protected override async Task<bool> InitialiseCore()
        {
            Logger.Debug(this, "InitialiseCore");
            await StartAsync();

            return true;
        }

        public async Task SendNow()
        {
            await SendLogs();
        }

        private async Task StartAsync()
        {
            IsFinished = false;
            // The loop waits before it first checks. Even when the network is already available,
            // the first send comes one interval (5000 ms by default) after start.
            do
            {
                await Task.Delay(TimeSpan.FromMilliseconds(TimeToWaitInMs)).ConfigureAwait(false);
            }
            while (!_deviceNetworkInformation.IsNetworkAvailable);

            await SendLogs();
        }

        /// <summary>
        /// Collect all logs that haven't been uploaded to the server yet
        /// and upload them to the server
        /// </summary>
        /// <returns>Task object that can be awaited</returns>
        private async Task SendLogs()
        {
            try
            {
                // ConfigureAwait(false) lets the rest of the send continue off the dispatcher's
                // context.
                IList<ClientLogItem> clientLogs = await GetExceptionFilesAsync().ConfigureAwait(false);

                // An empty store skips the upload call entirely.
                if (clientLogs.Count > 0)
                {
                    Response<string> response = await _musicClient.UploadClientLogsAsync(clientLogs).ConfigureAwait(false);

                    // Items are removed only after a successful response, so no log is dropped
                    // before the service has accepted it.
                    if (response.Succeeded)
                    {
                        await _errorLogStore.RemoveStoredErrorsAsync(clientLogs).ConfigureAwait(false);
                    }
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                // Runs even after a caught exception. Callers of SendNow never see upload errors.
                IsFinished = true;
            }
        }

        private async Task<IList<ClientLogItem>> GetExceptionFilesAsync()
        {
            return await _errorLogStore.ReadStoredErrorsAsync().ConfigureAwait(false);
        }
    }
}
