/*
 * Hands out a new context per call, which waits for the pipeline mutex; dispose the returned
 * object to release it. The logger comes from property injection.
 */
using Nokia.Media.AudioAgent.Core.Models.Logging;
using Nokia.Media.MusicClient.DependencyInjection;
using System;

namespace Nokia.Media.MusicClient.Models.DownloadWorkflow
{
    public sealed class DownloadPipelineMasterListContextFactory : IDownloadPipelineMasterListContextFactory
    {
        [Inject]
        public IMusicClientLogger ClientLogger { protected get; set; }

        public IDisposable Create()
        {
            return new DownloadPipelineMasterListContext(ClientLogger);
        }
    }
}
