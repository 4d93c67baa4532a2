/*
 * Wraps a media queue entry for UI binding: most properties read straight through to the wrapped
 * entry, but IsPlaying is a cached snapshot and PlaybackQuality is held locally. Callers must call
 * RaiseIsPlayingChanged after the wrapped entry's playing state changes, which refreshes the
 * snapshot and notifies listeners on the UI dispatcher only when the value differs.
 */
namespace Nokia.Media.MusicClient.ViewModels.MyMusic
{
    using System;
    using System.ComponentModel;
    using System.IO;
    using Nokia.Media.MusicClient.Models.Playback;
    using Nokia.Utilities.Phone.Application;

    /// <summary>
    /// Wrapper class that helps to wrap IMediaQueueEntry and provides a notification to the UI
    /// when IsPlaying property is changed.
    /// </summary>
    public sealed class LocalMediaPlayerViewModelQueueEntry : IMediaQueueEntry, INotifyPropertyChanged
    {
        private readonly IMediaQueueEntry _child;

        public LocalMediaPlayerViewModelQueueEntry(IMediaQueueEntry child)
        {
            if (child == null)
            {
                throw new ArgumentNullException("child");
            }

            _child = child;
            // Taking the initial snapshot here gives RaiseIsPlayingChanged a baseline to compare
            // against.
            IsPlaying = _child.IsPlaying;
        }

        public System.Uri AlbumArt { get { return _child.AlbumArt; } }

        public string AlbumArtistName { get { return _child.AlbumArtistName; } }

        public string AlbumName { get { return _child.AlbumName; } }

        public string ArtistId { get { return _child.ArtistId; } }

        public string ArtistName { get { return _child.ArtistName; } }

        public TimeSpan Duration { get { return _child.Duration; } }

        public string EntityId { get { return _child.EntityId; } }

        public int Index { get { return _child.Index; } }

        public bool IsActive { get { return _child.IsActive; } }

        /// <summary>
        /// Stays stale until RaiseIsPlayingChanged runs, even if the wrapped entry has changed.
        /// </summary>
        public bool IsPlaying { get; private set; }

        public string Name { get { return _child.Name; } }

        public string Origin { get { return _child.Origin; } }

        /// <summary>
        /// Stored on the wrapper and never passed to the wrapped entry.
        /// </summary>
        public PlayQuality PlaybackQuality { get; set; }

        public event PropertyChangedEventHandler PropertyChanged;

        public Stream GetAlbumArt()
        {
            return _child.GetAlbumArt();
        }

        public void RaiseIsPlayingChanged(IApplicationDispatcherService applicationDispatcherService)
        {
            // Cached false and child true updates and notifies; when both are true, nothing is
            // raised.
            if (IsPlaying != _child.IsPlaying)
            {
                IsPlaying = _child.IsPlaying;
                // The snapshot is updated on the calling thread, but the event is raised later on
                // the UI thread.
                applicationDispatcherService.UiDispatch(() =>
                    {
                        if (this.PropertyChanged != null)
                        {
                            this.PropertyChanged(this, new PropertyChangedEventArgs("IsPlaying"));
                        }
                    });
            }
        }
    }
}
