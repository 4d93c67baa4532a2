using System;
using System.Threading;
using System.Threading.Tasks;
using Windows.Networking.BackgroundTransfer;
using Windows.Storage;
using Windows.Storage.Streams;
using Nokia.Music;

namespace Nokia.Entertainment.Music.Client.Models.Download
{
    internal interface IDownloadOperation
    {
        BackgroundTransferCostPolicy CostPolicy { get; set; }
        BackgroundTransferPriority Priority { get; set; }
        HttpStatusCodeExtended StatusCode { get; }
        IInputStream GetResultStreamAt(ulong i);
        Task DownloadAsync(CancellationToken token, IProgress<DownloadOperation> progress);
    }
}
