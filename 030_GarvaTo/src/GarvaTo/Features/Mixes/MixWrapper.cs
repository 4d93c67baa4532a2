using System.ComponentModel;
using GarvaTo.Features.Download;
using Nokia.Music.Types;

namespace GarvaTo.Features.Mixes
{
    /// <summary>
    /// A mix (or home-screen item) shown in a list, with the download state of its offline copy,
    /// which the offline model updates while the list is on screen.
    /// </summary>
    /// <typeparam name="T">The wrapped item type.</typeparam>
    public class MixWrapper<T> : INotifyPropertyChanged where T : MusicItem
    {
        private DownloadStatus _downloadStatus;
        private double _downloadProgress;

        public MixWrapper(T item)
        {
            Item = item;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public T Item { get; private set; }

        public DownloadStatus DownloadStatus
        {
            get { return _downloadStatus; }
            set
            {
                if (_downloadStatus != value)
                {
                    _downloadStatus = value;
                    OnPropertyChanged("DownloadStatus");
                }
            }
        }

        /// <summary>
        /// Gets or sets the share of the offline download done, from 0 to 100.
        /// </summary>
        public double DownloadProgress
        {
            get { return _downloadProgress; }
            set
            {
                if (_downloadProgress != value)
                {
                    _downloadProgress = value;
                    OnPropertyChanged("DownloadProgress");
                }
            }
        }

        private void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
