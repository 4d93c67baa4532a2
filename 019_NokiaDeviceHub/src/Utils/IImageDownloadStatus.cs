using System.Windows.Media.Imaging;

namespace Nokia.DeviceHub.Utils
{
    public interface IImageDownloadStatus
    {
        // event handler to send back progress when downloading
        event DownloadCountEventHandler DownloadCountChanged;

        // Get download status
        bool IsDownloading { get; }

        // Resets the download progress
        void Reset();

        // track the download status of BitmapImage
        void TrackDownload(BitmapImage image);
    }
}
