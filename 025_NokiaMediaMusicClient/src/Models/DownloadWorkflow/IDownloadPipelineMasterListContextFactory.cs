/*
 * Creates a disposable scope object; the scope ends when the caller disposes it.
 */
using System;

namespace Nokia.Media.MusicClient.Models.DownloadWorkflow
{
    public interface IDownloadPipelineMasterListContextFactory
    {
        IDisposable Create();
    }
}
