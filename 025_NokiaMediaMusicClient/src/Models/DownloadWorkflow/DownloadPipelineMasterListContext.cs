/*
 * Holds the download pipeline mutex for as long as an instance lives. The constructor waits for it
 * and Dispose releases it, so a using block serialises work across all instances, which share one
 * static mutex from MutexFactory.
 */
using System;
using System.Threading;
using Nokia.Media.AudioAgent.Core.Models.Logging;
using Nokia.Utilities.Threading;

namespace Nokia.Media.MusicClient.Models.DownloadWorkflow
{
    public sealed class DownloadPipelineMasterListContext : IDisposable
    {
        private const string Downloadpipelinemutex = "DownloadPipelineMutex";
        private readonly IMusicClientLogger _clientLogger;
        private static readonly Mutex SyncRoot = MutexFactory.Create(false, Downloadpipelinemutex);

        public DownloadPipelineMasterListContext(IMusicClientLogger clientLogger)
        { 
            _clientLogger = clientLogger;
            try
            {
                SyncRoot.WaitOne();
            }
            catch (Exception ex)
            {
                // A failed wait is only logged, so construction still succeeds.
                _clientLogger.LogAsync(ex, ClientLogCategory.MusicClientDownload);
            }
        }

        void IDisposable.Dispose()
        { 
            SyncRoot.ReleaseMutex();
        }
    }
}
