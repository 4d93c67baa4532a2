/*
 * View item around a Product. It raises change notifications through NotifyPropertyChangedBase for
 * download progress and status, the playing and offline flags, the product itself and a display
 * artist name. Each setter passes its backing field to SetProperty.
 */
using GarvaTo.Features.Mixes;
using GarvaTo.Features.Utilities;
using Nokia.Music.Types;

namespace GarvaTo.Features
{
    public class ProductWrapper : NotifyPropertyChangedBase
    {
        private double _downloadProgress;
        private Download.DownloadStatus _downloadStatus;
        private bool _isPlaying;
        private bool _isOffline;
        private Product _details;
        private string _artistName;

        public ProductWrapper(Product details, Product parent, IDispatcher dispatcher, bool isOffline = false)
            : base(dispatcher)
        {
            _details = details;
            _isOffline = isOffline;

            // ArtistName is only filled when the product's artist differs from the parent's. For
            // example, parent artist A and product artist B give B. With no parent, or the same
            // artist, it stays null.
            if (parent != null && details.ArtistName != parent.ArtistName)
            {
                _artistName = details.ArtistName;
            }
        }

        public double DownloadProgress
        {
            get { return _downloadProgress; }
            set { SetProperty(ref _downloadProgress, value); }
        }

        public Download.DownloadStatus DownloadStatus
        {
            get { return _downloadStatus; }
            set { SetProperty(ref _downloadStatus, value); }
        }

        public bool IsPlaying
        {
            get { return _isPlaying; }
            set { SetProperty(ref _isPlaying, value); }
        }

        public bool IsOffline
        {
            get { return _isOffline; }
            set { SetProperty(ref _isOffline, value); }
        }

        public Product Details
        {
            get { return _details; }
            set { SetProperty(ref _details, value); }
        }

        public string ArtistName
        {
            get { return _artistName; }
            set { SetProperty(ref _artistName, value); }
        }
    }
}
