/*
 * Wraps a MusicItem search result with per-row state: download progress and status, playing and
 * offline flags. Each setter routes through the base class's SetProperty with the property name as
 * a string literal, using the dispatcher handed to the base constructor. The constructor writes
 * the item and offline flag straight to the fields, so those initial values go through no setter.
 */
using GarvaTo.Features;
using GarvaTo.Features.Download;
using GarvaTo.Features.Utilities;
using Nokia.Music.Types;

namespace GarvaTo.Models
{
    public class SearchResult<T> : NotifyPropertyChangedBase where T : MusicItem
    {
        private double _downloadProgress;
        private DownloadStatus _downloadStatus;
        private bool _isPlaying;
        private bool _isOffline;
        private T _item;

        public SearchResult(T item, IDispatcher dispatcher, bool isOffline = false)
            : base(dispatcher)
        {
            _item = item;
            _isOffline = isOffline;
        }

        public double DownloadProgress
        {
            get { return _downloadProgress; }
            set { SetProperty(ref _downloadProgress, value, "DownloadProgress"); }
        }

        public DownloadStatus DownloadStatus
        {
            get { return _downloadStatus; }
            set { SetProperty(ref _downloadStatus, value, "DownloadStatus"); }
        }

        public bool IsPlaying
        {
            get { return _isPlaying; }
            set { SetProperty(ref _isPlaying, value, "IsPlaying"); }
        }

        public bool IsOffline
        {
            get { return _isOffline; }
            set { SetProperty(ref _isOffline, value, "IsOffline"); }
        }

        public T Item
        {
            get { return _item; }
            set { SetProperty(ref _item, value, "Item"); }
        }
    }
}
