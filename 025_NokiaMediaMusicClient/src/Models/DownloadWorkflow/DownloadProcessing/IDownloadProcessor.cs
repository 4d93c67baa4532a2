/*
 * Download stage of the pipeline. It adds per-element completion events and PurgeOrphans, which
 * takes the known transfer ids and returns a list of ids.
 */
using System.Collections.Generic;

namespace Nokia.Media.MusicClient.Models.DownloadWorkflow.DownloadProcessing
{
    public interface IDownloadProcessor : IProcessor
    {
        event ChangeDownloadElementDelegate ProcessElementComplete;

        IList<string> PurgeOrphans(IList<string> knownTransfers);
    }
}
