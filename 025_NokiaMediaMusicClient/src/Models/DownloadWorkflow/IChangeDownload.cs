using System.Collections.Generic;
using Nokia.Utilities.Phone.BackgroundTransfer;

namespace Nokia.Media.MusicClient.Models.DownloadWorkflow
{
    /// <summary>
    /// The mutable side of a download, used by the processors.
    /// </summary>
    public interface IChangeDownload : IDownload
    {
        string PaymentProductId { get; set; }

        int SerialisedDownloadEngineVersion { get; } 

        List<IDownloadElement> DownloadElements { get; set; }
        
        string AffiliateId { get; set; }

        /// <summary>
        /// This function will hop you to the next element to download 
        /// and return true if there is something left to download, otherwise false.
        /// </summary>
        bool NextElement();

        void SetDownloadEngineVersion(int version);

        void SetDownloadState(DownloadState downloadState, IDownloadElement downloadElement = null);

        void SetFileType(string fileType);

        void SetProgress();

        void SetUrl(string url);

        void SetUrls(IEnumerable<DownloadElement> urls); 

        void Subscribe(IBackgroundTransferRequest request, IDownloadElement downloadElement);

        void UnSubscribe(IBackgroundTransferRequest currentRequest);

        bool ElementsRemainForDownload();
    }
}
