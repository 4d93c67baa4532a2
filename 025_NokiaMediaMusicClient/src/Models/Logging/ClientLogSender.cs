/*
 * Uploads stored exception logs. SendLogs works on a background task and reads each file matching
 * the logger's exception pattern. Files that fail to deserialize are destroyed, and any file past
 * the first 50 is removed. If any items loaded, the account proxy syncs server time and then
 * SendItems stamps and uploads them. After a successful upload, the files matching the pattern are
 * deleted.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Nokia.Media.AudioAgent.Core.Models.Logging;
using Nokia.Media.MusicClient.Models.Account;
using Nokia.Music;
using Nokia.Music.Private;
using Nokia.Music.Private.Types.ClientLogs;
using Nokia.Utilities.Serialisation;

namespace Nokia.Media.MusicClient.Models.Logging
{
    public class ClientLogSender : IClientLogSender
    {
        private const string ErrorSubmissionFolder = "ErrorSubmissions";
        /// <summary>
        /// Files from index 50 onward are destroyed; for example, with 60 matching files the last
        /// 10 are removed.
        /// </summary>
        private const int FileLimit = 50;

        [Inject]
        public IMusicClientFactory MusicClientFactory { private get; set; }

        [Inject]
        public INokiaAccountProxy NokiaAccountProxy { private get; set; }

        [Inject]
        public ISerialiser Serialiser { private get; set; }

        public void Initialise()
        {
            // Initialise ensures the ErrorSubmissions folder exists.
            Serialiser.EnsureFolderExists(ErrorSubmissionFolder);
        }

        public async Task SendLogs()
        {
            await Task.Run(() =>
            {
                var logItems = Serialiser.FilesMatching(MusicClientLogger.ExceptionFilePattern).ToList();
                var loggerItemList = new List<ClientLogItem>();
                foreach (var logItem in logItems)
                {
                    try
                    {
                        var errorLog = Serialiser.Deserialize<ClientLogItem>(logItem);
                        if (errorLog != null)
                        {
                            loggerItemList.Add(errorLog);
                        }
                    }
                    catch (Exception)
                    {
                        // An unreadable file is deleted so later runs do not try it again.
                        Serialiser.TryDestroy(logItem);
                    }
                }
                // These trimmed files were already deserialized above, so their items remain in
                // loggerItemList for this upload.
                for (var i = FileLimit; i < logItems.Count; ++i)
                {
                    Serialiser.TryDestroy(logItems[i]);
                }
                if (loggerItemList.Any())
                {
                    NokiaAccountProxy.Initialise(false);
                    // Sending waits for the time sync because SendItems stamps every item with
                    // ServerUtcTime.
                    NokiaAccountProxy.EnsureServerTimeSynched(() => SendItems(loggerItemList));
                }
            });
        }

        private async Task SendItems(List<ClientLogItem> logItems)
        {
            var serverTime = NokiaAccountProxy.ServerUtcTime;
            logItems.ForEach(x =>
                {
                    if (x != null)
                    {
                        x.Date = serverTime;
                    }
                });
            var client = MusicClientFactory.Create();
            var response = await client.UploadClientLogsAsync(logItems);
            if (response.Succeeded)
            {
                // Files are kept when the upload fails, so the next SendLogs call retries them.
                Serialiser.TryDestroyAll(MusicClientLogger.ExceptionFilePattern);
            }
        }
    }
}
