/*
 * Plays store track sample clips through an injected media element, either one clip or a list
 * played one after another. PlayClip and PlayClips deactivate the radio station and tear down any
 * current playback. PlayClipCore then points the media element's Source at a sample URI built from
 * the entry's store song id. When a clip ends or fails, PlayNext moves through _entries by
 * _activeIndex until the list runs out. The active entry's flags and ClipProgress follow
 * media-element state changes and dispatcher ticks, and these are hooked only while a media
 * element is assigned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using Nokia.Media.MusicClient.Models.Media;
using Nokia.Media.MusicClient.Models.Radio.Player;
using Nokia.Media.MusicClient.ViewModels.Store;
using Nokia.Music.Private;
using Nokia.Utilities.Logging;
using Nokia.Utilities.Phone;

namespace Nokia.Media.MusicClient.Models.Preview
{
    public class ForegroundPreviewModel : PropertyChangedRaisingBase, IForegroundPreviewModel
    {
        /// <summary>
        /// Index of the next entry PlayNext will start, not the one playing: it is incremented
        /// after each clip starts, so while the first clip plays it is 1. KillAllPlayback resets it
        /// to 0.
        /// </summary>
        private int _activeIndex;
        /// <summary>
        /// List being played in collection mode; it is null whenever no list is in progress.
        /// </summary>
        private IList<StoreProductDrilldownEntry> _entries;
        private bool _isCollectionPlaying;
        private IMediaElement _mediaElement;

        [Inject]
        public IMusicClientFactory MusicClientFactory { get; set; }

        [Inject]
        public IPlayerModel PlayerModel { get; set; }

        [Inject]
        public Models.Environment.IStoreSettings StoreSettings { get; set; }

        /// <summary>
        /// Entry whose clip is loaded. PlayClipCore sets it, and both kill methods reset its clip
        /// state before clearing it.
        /// </summary>
        public StoreProductDrilldownEntry ActiveEntry { get; private set; }

        public bool IsCollectionPlaying
        {
            get { return _isCollectionPlaying; }
            private set
            {
                // Raises the change only when the value really differs, so repeated kills do not
                // spam listeners.
                if (value != _isCollectionPlaying)
                {
                    _isCollectionPlaying = value;
                    RaisePropertyChanged("IsCollectionPlaying");
                }
            }
        }

        public bool IsPreviewEnabled
        {
            // Reads StoreSettings on every call, so it needs that injection before first use.
            get { return !StoreSettings.Configuration.IsPreviewDisabled; }
        }

        public IMediaElement MediaElement
        {
            get { return _mediaElement; }
            // Assigning the same element returns early so playback continues. Otherwise the old
            // element is stopped and unhooked before the new one is hooked, so events from a
            // detached element cannot drive PlayNext or progress updates. Assigning null stops
            // everything and leaves no tick handler.
            set
            {
                if (_mediaElement == value)
                {
                    return;
                }

                if (_mediaElement != null)
                {
                    ApplicationDispatcher.Tick -= DispatcherTick;
                    _mediaElement.CurrentStateChanged -= MediaElementStateChanged;
                    _mediaElement.BufferingProgressChanged -= MediaElementBufferingProgressChanged;
                    _mediaElement.DownloadProgressChanged -= MediaElementDownloadProgressChanged;
                    _mediaElement.MediaOpened -= MediaElementMediaOpened;
                    // Runs while _mediaElement still refers to the old element, so that element is
                    // stopped and its Source cleared.
                    KillAllPlayback();
                    _mediaElement.MediaEnded -= MediaElementMediaEnded;
                    _mediaElement.MediaFailed -= MediaElementMediaFailed;
                    _mediaElement = null;
                }

                // Also resets list and entry state when there was no previous element.
                KillAllPlayback();
                _mediaElement = value;

                if (_mediaElement != null)
                {
                    _mediaElement.CurrentStateChanged += MediaElementStateChanged;
                    _mediaElement.BufferingProgressChanged += MediaElementBufferingProgressChanged;
                    _mediaElement.DownloadProgressChanged += MediaElementDownloadProgressChanged;
                    _mediaElement.MediaEnded += MediaElementMediaEnded;
                    _mediaElement.MediaFailed += MediaElementMediaFailed;
                    _mediaElement.MediaOpened += MediaElementMediaOpened;
                    ApplicationDispatcher.Tick += DispatcherTick;
                }
            }
        }

        public void PlayClip(StoreProductDrilldownEntry product)
        {
            if (product == null)
            {
                throw new ArgumentNullException("product");
            }

            // Stops the radio first. KillAllPlayback then clears any list, so when this single
            // clip ends PlayNext only clears it instead of continuing an old list.
            PlayerModel.DeactivateRadioStation();
            KillAllPlayback();
            PlayClipCore(product);
        }

        public void PlayClips(IList<StoreProductDrilldownEntry> entries)
        {
            if (entries == null)
            {
                throw new ArgumentNullException("entries");
            }

            PlayerModel.DeactivateRadioStation();
            KillAllPlayback();

            // An empty list leaves everything stopped with IsCollectionPlaying false.
            if (entries.Count() > 0)
            {
                IsCollectionPlaying = true;
                _entries = entries;
                // Starts entries[0] and moves _activeIndex to 1.
                PlayNext();
            }
        }

        public void Stop()
        {
            KillAllPlayback();
        }

        private Uri CreateClipUriForProduct(StoreProductDrilldownEntry product)
        {
            // A new client is created for every clip URI.
            Music.IMusicClient client = MusicClientFactory.Create();
            return client.GetTrackSampleUri(product.StoreSong.Id);
        }

        private void DispatcherTick(object sender, EventArgs e)
        {
            // Work is marshalled to the UI thread. ClipProgress becomes position divided by
            // duration, for example 15 s into a 30 s sample gives 0.5. An unknown duration leaves
            // it at 0.
            ApplicationDispatcher.UiDispatch(() =>
            {
                if (ActiveEntry != null && _mediaElement.CurrentState == MediaElementState.Playing)
                {
                    double progress = 0;
                    if (_mediaElement != null)
                    {
                        double numberOfTicks = _mediaElement.NaturalDuration.HasTimeSpan
                                                   ? _mediaElement.NaturalDuration.TimeSpan.Ticks
                                                   : 0;

                        if (numberOfTicks != 0)
                        {
                            progress = _mediaElement.Position.Ticks / numberOfTicks;
                        }
                    }

                    ActiveEntry.ClipProgress = progress;
                }
            });
        }

        /// <summary>
        /// Ends playback entirely: it stops the element, clears its source, and resets the list
        /// state as well as the active entry.
        /// </summary>
        private void KillAllPlayback()
        {
            if (_mediaElement != null)
            {
                _mediaElement.Stop();
                _mediaElement.Source = null;
            }

            _activeIndex = 0;
            IsCollectionPlaying = false;
            _entries = null;

            if (ActiveEntry != null)
            {
                ActiveEntry.ResetClipState();
                ActiveEntry = null;
            }
        }

        /// <summary>
        /// Same as KillAllPlayback but keeps _entries, _activeIndex and IsCollectionPlaying, so a
        /// list can go on to its next entry.
        /// </summary>
        private void KillCurrentPlayback()
        {
            if (_mediaElement != null)
            {
                _mediaElement.Stop();
                _mediaElement.Source = null;
            }

            if (ActiveEntry != null)
            {
                ActiveEntry.ResetClipState();
                ActiveEntry = null;
            }
        }

        private void MediaElementBufferingProgressChanged(object sender, RoutedEventArgs e)
        {
        }

        private void MediaElementDownloadProgressChanged(object sender, RoutedEventArgs e)
        {
        }

        private void MediaElementMediaEnded(object sender, RoutedEventArgs e)
        {
            // Starts the next list entry or, outside a list, clears the finished clip.
            PlayNext();
        }

        private void MediaElementMediaFailed(object sender, ExceptionRoutedEventArgs e)
        {
            // The failed clip is cleared first and the list then moves on, so one bad sample is
            // skipped rather than ending the list.
            KillCurrentPlayback();
            PlayNext();
        }

        private void MediaElementMediaOpened(object sender, RoutedEventArgs e)
        {
        }

        private void MediaElementStateChanged(object sender, EventArgs e)
        {
            if (_mediaElement != null && ActiveEntry != null)
            {
                // Only Playing and Stopped change IsClipPlaybackInProgress; other states such as
                // buffering leave it as it was.
                switch (_mediaElement.CurrentState)
                {
                    case MediaElementState.Playing:
                        ActiveEntry.IsClipPlaybackInProgress = true;
                        break;
                    case MediaElementState.Stopped:
                        ActiveEntry.IsClipPlaybackInProgress = false;
                        break;
                }
            }
        }

        /// <summary>
        /// Requires MediaElement to have been assigned. The entry is marked as playing before its
        /// source is set, so it shows as in progress while the clip opens.
        /// </summary>
        private void PlayClipCore(StoreProductDrilldownEntry product)
        {
            if (product == null)
            {
                throw new ArgumentNullException("product");
            }

            KillCurrentPlayback();

            ActiveEntry = product;
            ActiveEntry.ResetClipState();
            ActiveEntry.IsClipPlaybackInProgress = true;
            MediaElement.Source = CreateClipUriForProduct(product);
        }

        /// <summary>
        /// With three entries, successive calls start indices 0, 1 and 2. The call after the third
        /// clip ends finds _activeIndex 3 equal to Count and calls KillAllPlayback.
        /// </summary>
        private void PlayNext()
        {
            if (IsCollectionPlaying && _entries != null)
            {
                if (_activeIndex < _entries.Count)
                {
                    PlayClipCore(_entries[_activeIndex]);
                    _activeIndex++;
                }
                else
                {
                    KillAllPlayback();
                }
            }
            else
            {
                KillCurrentPlayback();
            }
        }
    }
}
