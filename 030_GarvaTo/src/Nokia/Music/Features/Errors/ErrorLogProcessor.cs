/*
 * Periodically uploads stored client error logs and removes them from the store once the upload
 * succeeds. InitialiseCore starts a background loop that waits TimeToWaitInMs, skips the round
 * while no network is available, then reads, uploads and removes the logs. SendNow runs the same
 * send on demand. Exceptions during a send are swallowed, and IsFinished is set after each
 * attempt.
 */
#region

using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Nokia.Music.Features.ClientSpecific;
using Nokia.Music.Features.Utilities;
using Nokia.Music.Features.Utilities.Logging;
using Nokia.Music.Private.Types.ClientLogs;
using IDeviceDetails = Nokia.Music.Features.ClientSpecific.IDeviceDetails;

#endregion

namespace Nokia.Music.Features.Errors
{
    public class ErrorLogProcessor : InitialisableLockBase, IErrorLogProcessor
    {
        private readonly IDeviceDetails _deviceNetworkInformation;
        private readonly IMusicClient _musicClient;
        private readonly IErrorLogStore _errorLogStore;

        public bool IsFinished { get; private set; }

        public int TimeToWaitInMs { get; set; }

        public ErrorLogProcessor(IDispatcher dispatcher, IDeviceDetails deviceNetworkInformation, IMusicClient musicClient, IErrorLogStore errorLogStore)
            : base(dispatcher)
        {
            if (deviceNetworkInformation == null)
            {
                throw new ArgumentNullException("deviceNetworkInformation");
            }
            _deviceNetworkInformation = deviceNetworkInformation;
            _musicClient = musicClient;
            _errorLogStore = errorLogStore;
            // Default interval is 5 * 1000 = 5000 ms. The loop reads this property before every
            // wait, so a new value applies from the next wait.
            TimeToWaitInMs = 5 * 1000;
        }

        #region Init

        protected override async Task<bool> InitialiseCore()
        {
            Logger.Debug(this, "InitialiseCore");
            // The loop task is not awaited, so initialisation reports success at once while
            // sending carries on in the background.
            var loopTask = StartAsync();
            return true;
        }

        public async Task SendNow()
        {
            await SendLogs();
        }

        private async Task StartAsync()
        {
            // Set false only here. The first send attempt, from the loop or SendNow, sets it true,
            // and nothing resets it.
            IsFinished = false;
            // Never exits, so the task started by InitialiseCore never completes while the
            // processor runs.
            while (true)
            {
                await Task.Delay(TimeSpan.FromMilliseconds(TimeToWaitInMs)).ConfigureAwait(false);

                // While offline, the round is skipped and the loop waits a full interval before
                // checking again.
                if (!_deviceNetworkInformation.IsNetworkAvailable) continue;

                await SendLogs(); 
            }
        }

        #endregion

        private async Task SendLogs()
        {
            try
            {
                try
                {
                    var logs = await GetExceptionFilesAsync().ConfigureAwait(false);

                    // An empty store means no upload call is made.
                    if (logs.Count > 0)
                    {
                        var response = await _musicClient.UploadClientLogsAsync(logs).ConfigureAwait(false);
                        if (response.Succeeded)
                        {
                            // Passes the same list that was uploaded. On a failed response the
                            // logs stay stored, so the next round sends them again.
                            await _errorLogStore.RemoveStoredErrorsAsync(logs).ConfigureAwait(false);
                        }
                    }
                }
                catch (Exception)
                {
                    //surpress this
                }
            }
            finally
            {
                // Runs even when an exception was swallowed or nothing was sent.
                IsFinished = true;
            }
        }

        private async Task<IList<ClientLogItem>> GetExceptionFilesAsync()
        {
            return await _errorLogStore.ReadStoredErrorsAsync().ConfigureAwait(false);
        }
    }
}
