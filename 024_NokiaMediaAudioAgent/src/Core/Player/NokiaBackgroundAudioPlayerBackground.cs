/*
 * Wraps the platform BackgroundAudioPlayer singleton behind IBackgroundAudioPlayer, turning most
 * platform exceptions into default values or logged warnings. Track metadata is read from the
 * platform's current AudioTrack. The Track getter caches a wrapper in static fields shared by
 * every instance and rebuilds it under a lock when the platform track changes. Play index, repeat
 * and shuffle live in the track's JSON tag, which is edited in place between BeginEdit and
 * EndEdit. Calls that need a reset go through ResetPlayer, which raises OnResetRequired and then
 * throws PlayerResetRequiredException.
 */
using System;
using Microsoft.Phone.BackgroundAudio;
using Nokia.Media.AudioAgent.Core.Extensions;
using Nokia.Media.AudioAgent.Core.DependencyInjection;
using Nokia.Utilities.Logging;
using Nokia.Media.AudioAgent.Core.Models.Logging;

namespace Nokia.Media.AudioAgent.Core.Player
{
    public class NokiaBackgroundAudioPlayerBackground : IBackgroundAudioPlayer, IDisposable
    {
        /// <summary>
        /// These fields are shared by all instances. They hold the platform track last seen by
        /// Track and the wrapper built from it. Both are read and written only inside the Track
        /// getter under TrackCacheLock.
        /// </summary>
        private static AudioTrack _mstrack;
        private static NokiaAudioTrack _track;
        private static readonly object TrackCacheLock = new object();
        private IMusicClientLogger _clientLogger;

        public NokiaBackgroundAudioPlayerBackground(IMusicClientLogger clientLogger)
        {
            _clientLogger = clientLogger;
            // This subscribes to the process-wide platform singleton. Dispose must be called to
            // unsubscribe, or the singleton keeps this instance alive and keeps forwarding state
            // changes to it.
            BackgroundAudioPlayer.Instance.PlayStateChanged += this.OnMsPlayStateChanged;
        }

        public virtual event EventHandler<EventArgs> PlayStateChanged;

        public TimeSpan CurrentPosition
        {
            get
            {
                try
                {
                    // In the Unknown state, and on any exception, the position is reported as zero
                    // rather than read.
                    if (BackgroundAudioPlayer.Instance.PlayerState == PlayState.Unknown)
                    {
                        return TimeSpan.Zero;
                    }
                    return BackgroundAudioPlayer.Instance.Position;
                }
                catch
                {
                    return TimeSpan.Zero;
                }
            }
            set
            {
                try
                {
                    // Seeking is skipped when the platform says it cannot seek, and failures are
                    // swallowed, so a seek can silently do nothing.
                    if (BackgroundAudioPlayer.Instance.CanSeek)
                    {
                        BackgroundAudioPlayer.Instance.Position = value;
                    }
                }
                catch
                {
                }
            }
        }

        public TimeSpan Duration
        {
            get
            {
                // Duration comes from the current track's metadata, not from the player. It is
                // zero when there is no track or reading it fails.
                var track = this.SafeGetTrack();
                if (track != null)
                {
                    try
                    {
                        return track.Duration;
                    }
                    catch (Exception ex)
                    {
                        Logger.Warning(this, "NBAP.Duration get{{}} exception: {0}", new object[] { ex.Message });
                    }
                }
                return TimeSpan.Zero;
            }
        }

        public Exception Error
        {
			// Nothing is caught here, so a platform exception reaches the caller.
			get { return BackgroundAudioPlayer.Instance.Error; }
        }

        public PlayState PlayerState
        {
            get
            {
                try
                {
                    return BackgroundAudioPlayer.Instance.PlayerState;
                }
                catch
                {
                    return PlayState.Unknown;
                }
            }
        }

        /// <summary>
        /// Unlike PlayerState, this getter does not catch, so platform exceptions propagate.
        /// </summary>
        public PlayState PlayerStateUnsafe
        {
            get
            {
				return BackgroundAudioPlayer.Instance.PlayerState;
            }
        }

        public double Progress
        {
            get
            {
                // While buffering, or when a track is ready, the value is buffering progress
                // rather than playback progress.
                if (PlayerState == PlayState.BufferingStarted || PlayerState == PlayState.TrackReady)
                {
					return BackgroundAudioPlayer.Instance.BufferingProgress;
                }
                // A zero duration returns 0.0 instead of dividing by zero.
                if (Duration.Ticks == 0L)
                {
                    return 0.0;
                }
                // For example, a position of 30 s in a 120 s track gives 0.25.
                return (((double)CurrentPosition.Ticks) / ((double)Duration.Ticks));
            }
        }

        public bool SkipEnabled
        {
            get
            {
                var track = this.SafeGetTrack();
                // The result is true only when a track exists and its SkipNext bit is set.
                return track != null && ((track.PlayerControls & EnabledPlayerControls.SkipNext) == EnabledPlayerControls.SkipNext);
            }
            set
            {
                var track = this.SafeGetTrack();
                try
                {
                    if (track != null)
                    {
                        bool skipEnabled = (track.PlayerControls & EnabledPlayerControls.SkipNext) == EnabledPlayerControls.SkipNext;
                        // The controls are rewritten only when the flag actually changes. The
                        // result is the old flags with SkipNext set when value is true, or cleared
                        // when it is false. For example, Pause|SkipNext with value false becomes
                        // Pause.
                        if (skipEnabled != value)
                        {
                            var toggledControls = track.PlayerControls ^ EnabledPlayerControls.SkipNext;
                            track.BeginEdit();
                            track.PlayerControls = value ? toggledControls | EnabledPlayerControls.SkipNext : toggledControls;
                            track.EndEdit();
                        }
                    }
                }
                catch (Exception ex)
                {
                    Logger.Warning(this, "NBAP.SkipEnabled set{{}} exception: {0}", new object[] { ex.Message });
                }
            }
        }

        public IAudioTrack Track
        {
            get
            {
                try
                {
                    // The foreground and the agent read Track on several threads: the shared cache is checked and
                    // rebuilt under a lock, so no reader takes the new track's entry before its wrapper is built.
                    lock (TrackCacheLock)
                    {
                        // The wrapper is rebuilt only when AudioTrackExtensions.Equivalent reports
                        // that the platform track differs from the cached one. A null platform
                        // track is cached as null and returns null, so the next non-null track
                        // triggers a rebuild.
                        if (!AudioTrackExtensions.Equivalent(BackgroundAudioPlayer.Instance.Track, _mstrack))
                        {
                            _mstrack = BackgroundAudioPlayer.Instance.Track;
                            if (_mstrack == null)
                            {
                                return null;
                            }

							_track = new NokiaAudioTrack
                            {
                                Album = _mstrack.Album,
                                AlbumArt = _mstrack.AlbumArt,
                                Artist = _mstrack.Artist,
                                Duration = _mstrack.Duration,
                                PlayerControls = _mstrack.PlayerControls,
                                Source = _mstrack.Source,
                                Tag = TagData.FromString(_mstrack.Tag),
                                Title = _mstrack.Title
                            };
                        }
						// The platform track is read again here, so null is returned if it has
						// become null, even though a wrapper is cached.
						return BackgroundAudioPlayer.Instance.Track != null ? _track : null;
                    }
                }
                catch (InvalidOperationException ex)
                {
                    Logger.Warning(this, "NBAP.Track get{{}} InvalidOperationException: {0}", new object[] { ex.Message });
                    try
                    {
                        ResetPlayer();
                    }
                    catch (Exception)
                    {
                    }
                    return null;
                }
                catch (Exception)
                {
                    return null;
                }
            }
            set
            {
                // The old track is cleared before the new one is set. A null value therefore
                // leaves the player with no track.
                this.ClearTrack();
                if (value != null)
                {
                    // A null Tag is stored as an empty string, which TagData.FromString reads back
                    // as a default TagData.
                    this.SafeSetTrack(new AudioTrack(value.Source, value.Title, value.Artist, value.Album, value.AlbumArt, (value.Tag != null) ? value.Tag.ToString() : string.Empty, value.PlayerControls));
                }
            }
        }

        public double Volume
        {
            get
            {
                try
                {
                    return BackgroundAudioPlayer.Instance.Volume;
                }
                catch (Exception)
                {
                    // NaN marks a failed read, so callers can tell it apart from any real volume
                    // level.
                    return double.NaN;
                }
            }
            set
            {
                try
                {
                    BackgroundAudioPlayer.Instance.Volume = value;
                }
                catch
                {
                }
            }
        }

        public void ClearTrack()
        {
            this.SafeSetTrack(null);
        }

        /// <summary>
        /// This method is virtual so a subclass can replace it. In this class it always throws.
        /// </summary>
        public virtual void Close()
        {
            throw new InvalidOperationException("Never invoke Close from the BAP, really really bad things happen!");
        }

        public void Dispose()
        {
            BackgroundAudioPlayer.Instance.PlayStateChanged -= OnMsPlayStateChanged;
        }

        public void FastForward()
        {
			BackgroundAudioPlayer.Instance.FastForward();
        }

        public void Pause()
        {
			BackgroundAudioPlayer.Instance.Pause();
        }

        public void Play()
        {
			BackgroundAudioPlayer.Instance.Play();
        }

        public void PreBoot()
        {
            bool stopped = false;
            try
            {
                // Prevents a bug when the player has been disposed, causing the following exception:
                // ** EXCEPTION ** Object reference not set to an instance of an object.

                PlayState playerState = BackgroundAudioPlayer.Instance.PlayerState;
                // Unknown, Error and Stopped all count as stopped and lead to a Stop call. Any
                // other state leaves the player as it is.
                switch (playerState)
                {
                    case PlayState.Unknown:
                    case PlayState.Error:
                    case PlayState.Stopped:

                        stopped = true;
                        break;
                }
            }
            catch (Exception ex)
            {
                // ResetPlayer raises OnResetRequired and throws PlayerResetRequiredException, and
                // that exception is not caught within PreBoot.
                ResetPlayer();
                stopped = true;
                Logger.Warning(this, "NBAP.PreBoot exception: {0}", new object[] { ex.Message });
            }
            if (stopped)
            {
                this.Stop();
            }
        }

        public void Rewind()
        {
			BackgroundAudioPlayer.Instance.Rewind();
        }

        /// <summary>
        /// The track's tag is read as TagData, only TrackIndex is changed, and the result is
        /// serialized back, so the other tag fields are kept as Data() returned them. With no
        /// track, nothing happens. Failures are logged, not thrown.
        /// </summary>
        public void SetPlayIndex(int index)
        {
            var track = this.SafeGetTrack();
            try
            {
                if (track != null)
                {
                    track.BeginEdit();
                    var data = track.Data();
                    data.TrackIndex = index;
                    track.Tag = data.ToString();
                    track.EndEdit();
                }
            }
            catch (Exception ex)
            {
                Logger.Warning(this, "NBAP.SetPlayIndex exception: {0}", new object[] { ex.Message });
            }
        }

        /// <summary>
        /// This follows the same read-modify-write of the tag as SetPlayIndex, with RepeatEnabled
        /// as the only field changed. A null value is stored as null.
        /// </summary>
        public void SetRepeat(RepeatMode? repeatEnabled)
        {
            var track = this.SafeGetTrack();
            try
            {
                if (track != null)
                {
                    track.BeginEdit();
                    var data = track.Data();
                    data.RepeatEnabled = repeatEnabled;
                    track.Tag = data.ToString();
                    track.EndEdit();
                }
            }
            catch (Exception ex)
            {
                Logger.Warning(this, "NBAP.SetRepeat exception: {0}", new object[] { ex.Message });
            }
        }

        /// <summary>
        /// The shuffle flag and the new index are written together in a single BeginEdit/EndEdit
        /// pass.
        /// </summary>
        public void SetShuffle(bool shuffleEnabled, int newIndex)
        {
            var track = this.SafeGetTrack();
            try
            {
                if (track != null)
                {
                    track.BeginEdit();
                    var data = track.Data();
                    data.ShuffleEnabled = shuffleEnabled;
                    data.TrackIndex = newIndex;
                    track.Tag = data.ToString();
                    track.EndEdit();
                }
            }
            catch (Exception ex)
            {
                Logger.Warning(this, "NBAP.SetShuffle exception: {0}", new object[] { ex.Message });
            }
        }

        /// <summary>
        /// This replaces the whole tag rather than merging into it. A null tag throws inside the
        /// try, and the exception is only logged.
        /// </summary>
        public void SetTag(TagData tag)
        {
            var track = this.SafeGetTrack();
            try
            {
                if (track != null)
                {
                    track.BeginEdit();
                    track.Tag = tag.ToString();
                    track.EndEdit();
                }
            }
            catch (Exception ex)
            {
                Logger.Warning(this, "NBAP.SetTag exception: {0}", new object[] { ex.Message });
            }
        }

        public void SkipNext()
        {
			BackgroundAudioPlayer.Instance.SkipNext();
        }

        public void SkipPrevious()
        {
			BackgroundAudioPlayer.Instance.SkipPrevious();
        }

        /// <summary>
        /// If Stop fails, ResetPlayer raises the reset event and throws
        /// PlayerResetRequiredException to the caller.
        /// </summary>
        public void Stop()
        {
            try
            {
				BackgroundAudioPlayer.Instance.Stop();
            }
            catch (Exception)
            {
                this.ResetPlayer();
            }
        }
		
        private void OnMsPlayStateChanged(object sender, EventArgs e)
        {
            // The handler is copied first, so an unsubscribe on another thread between the check
            // and the call cannot leave a null delegate. The event is re-raised with this wrapper
            // as the sender.
            var handler = this.PlayStateChanged;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        /// <summary>
        /// This method always throws after raising the event. Every caller must either catch
        /// PlayerResetRequiredException or let it propagate. It is virtual so a subclass can change
        /// this.
        /// </summary>
        protected virtual void ResetPlayer()
        {
            Kernel_PlayerEventsManager.Get(0).OnResetRequired.Raise(new object());
            throw new PlayerResetRequiredException();
        }

        /// <summary>
        /// Returns null both when there is no track and when reading throws. Only the failure case
        /// is logged.
        /// </summary>
        private AudioTrack SafeGetTrack()
        {
            try
            {
				return BackgroundAudioPlayer.Instance.Track;
            }
            catch (Exception ex)
            {
                Logger.Warning(this, "NBAP.SafeGetTrack exception: {0}", new object[] { ex.Message });
                return null;
            }
        }

        /// <summary>
        /// If setting the track fails, a reset is attempted and the track is set again. Any
        /// exception from that attempt, including the one ResetPlayer throws, is logged and
        /// swallowed.
        /// </summary>
        private void SafeSetTrack(AudioTrack track)
        {
            try
            {
				BackgroundAudioPlayer.Instance.Track = track;
            }
            catch (Exception ex)
            {
                Logger.Warning(this, "NBAP.SafeSetTrack exception: {0}", new object[] { ex.Message });
                try
                {
                    this.ResetPlayer();
					BackgroundAudioPlayer.Instance.Track = track;
                }
                catch (Exception resetException)
                {
                    Logger.Warning(this, "NBAP.SafeSetTrack exception (after attempting reset):{0}", new object[] { resetException.Message });
                }
            }
        }
    }
}
