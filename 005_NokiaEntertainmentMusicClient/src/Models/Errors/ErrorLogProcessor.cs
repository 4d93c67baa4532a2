/*
 * Uploads saved exception logs to the music service once the device has network access.
 * Initialisation runs one pass. It polls network availability every ten seconds, gathers the files
 * ending with the exception logger's extension, deserialises each into a log item, uploads the
 * batch, and deletes the files if the upload succeeds. IsFinished marks the end of the pass.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading.Tasks;
using Nokia.Entertainment.Music.Client.Logging;
using Nokia.Entertainment.Music.Client.Models.FileIO;
using Nokia.Entertainment.Music.Client.Models.Networking;
using Nokia.Music;
using Nokia.Music.Features.Platform;
using Nokia.Music.Features.Utilities;
using Nokia.Music.Private;
using Nokia.Music.Private.Serialisation;
using Nokia.Music.Private.Types.ClientLogs;
using Windows.Storage;

namespace Nokia.Entertainment.Music.Client.Models.Errors
{
    internal sealed class ErrorLogProcessor : InitialisableLockBase, IErrorLogProcessor
    {
        private readonly IDeviceNetworkInformation _deviceNetworkInformation;

        /// <summary>
        /// A null network information source throws ArgumentNullException.
        /// </summary>
        public ErrorLogProcessor(IDispatcher dispatch, IDeviceNetworkInformation deviceNetworkInformation)
            : base(dispatch)
        {
            if (deviceNetworkInformation == null)
            {
                throw new ArgumentNullException("deviceNetworkInformation");
            }

            _deviceNetworkInformation = deviceNetworkInformation;
        }

        /// <summary>
        /// MusicClient and Serialiser are set by injection and must be assigned before
        /// initialisation starts the pass.
        /// </summary>
        [Inject]
        public IMusicClient MusicClient { private get; set; }

        [Inject]
        public ISerialiser Serialiser { private get; set; }

        public bool IsFinished { get; private set; }

        protected override async Task<bool> InitialiseCore()
        {
            Logger.Debug(this, "InitialiseCore");
            await Start();
            return true;
        }

        [SuppressMessage("Microsoft.Design", "CA1031", Justification = "We really do want to catch all this time.")]
        private async Task Start()
        {
            IsFinished = false;
            // The delay comes before the first check, so a pass always waits at least ten seconds,
            // even when the network is already up.
            do
            {
                await Task.Delay(TimeSpan.FromSeconds(10));
            }
            while (!_deviceNetworkInformation.IsNetworkAvailable);

            try
            {
                // Any exception from listing, uploading or deleting is swallowed, and the pass
                // just ends.
                try
                {
                    var files = await GetExceptionFiles();
                    var logItems = new List<ClientLogItem>();
                    foreach (var file in files)
                    {
                        var itemDeserialised = false;
                        try
                        {
                            var logItem = await Serialiser.LoadAsync<ClientLogItem>(file.Name);
                            logItems.Add(logItem);
                            itemDeserialised = true;
                        }
                        catch (Exception e)
                        {
                            Logger.Error(this, "Error deserialising {0}: {1}", file.Name, e);
                        }

                        // A file that loaded is kept until the upload. A file that failed to load
                        // is deleted now, so later passes do not read it again.
                        if (itemDeserialised)
                        {
                            continue;
                        }

                        await file.TryDeleteAsync(StorageDeleteOption.PermanentDelete);
                    }

                    if (logItems.Count > 0)
                    {
                        var uploadResponse = await MusicClient.UploadClientLogsAsync(logItems);

                        if (uploadResponse.Succeeded)
                        {
                            // Only the files found at the start are deleted, so logs written
                            // during the upload are not in this list and are kept.
                            await Task.WhenAll(files.Select(x => x.TryDeleteAsync(StorageDeleteOption.PermanentDelete))).ConfigureAwait(false);
                        }
                    }
                }
                catch (Exception)
                {
                }
            }
            finally
            {
                // Set in finally, so IsFinished turns true after a success, a failed upload or a
                // swallowed exception.
                IsFinished = true;
            }
        }

        private async Task<IList<StorageFile>> GetExceptionFiles()
        {
            var files = await FileHandler.Folder.GetFilesAsync();
            var exceptionFiles = files.Where(x => x.Name.EndsWith(ExceptionLogger.Extention)).ToList();

            return exceptionFiles;
        }
    }
}
