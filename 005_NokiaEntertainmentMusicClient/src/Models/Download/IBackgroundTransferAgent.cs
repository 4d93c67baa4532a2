using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Nokia.Entertainment.Music.Client.Logging;
using Nokia.Entertainment.Music.Client.Models.Cryptography;
using Nokia.Entertainment.Music.Client.Models.Networking;
using Nokia.Music.Features.Platform;
using Nokia.Music.Features.Utilities;

namespace Nokia.Entertainment.Music.Client.Models.Download
{
    internal interface IBackgroundTransferAgent : System.ComponentModel.INotifyPropertyChanged
    {
        void Cancel(string group);
        void Suspend();
        void Resume();
        void QueueDownload(DownloadItem download);
        int ActiveDownloadCount { get; }
        int PendingDownloadCount { get; }
        IList<IDownload> GetCurrentDownloads(string group);
        event Action<IDownload> DownloadComplete;
        event Action<IDownload> DownloadStalled;
        event Action<List<IDownload>> DownloadRetrying;
    }
}
