/*
 * Wraps the static Windows.Media.MediaControl behind an instance implementing IMediaControlProxy,
 * so callers can use it through that interface. Each event keeps no handler list of its own and
 * attaches or detaches handlers directly on the matching static event. The properties read and
 * write the same static state, so separate instances share one control. Setters replace null
 * values with defaults and cut long text to a fixed limit before it reaches the system control.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices.WindowsRuntime;
using Windows.Media;

namespace Nokia.Entertainment.Music.Client.Proxy
{
    [ExcludeFromCodeCoverage]
    internal sealed class MediaControlProxy : IMediaControlProxy
    {
        /// <summary>
        /// Upper bound, in UTF-16 chars, applied by both the ArtistName and TrackName setters
        /// before text is handed to MediaControl.
        /// </summary>
        private const int MaximumTrackArtistNameLength = 128;

        #region Events

        /// <summary>
        /// Handlers are stored on the static MediaControl event, so removing one needs the same
        /// delegate instance that was added.
        /// </summary>
        public event EventHandler<object> ChannelDownPressed
        {
            add { MediaControl.ChannelDownPressed += value; }
            remove { MediaControl.ChannelDownPressed -= value; }
        }

        public event EventHandler<object> ChannelUpPressed
        {
            add { MediaControl.ChannelUpPressed += value; }
            remove { MediaControl.ChannelUpPressed -= value; }
        }

        public event EventHandler<object> FastForwardPressed
        {
            add { MediaControl.FastForwardPressed += value; }
            remove { MediaControl.FastForwardPressed -= value; }
        }

        public event EventHandler<object> NextTrackPressed
        {
            add { MediaControl.NextTrackPressed += value; }
            remove { MediaControl.NextTrackPressed -= value; }
        }

        public event EventHandler<object> PausePressed
        {
            add { MediaControl.PausePressed += value; }
            remove { MediaControl.PausePressed -= value; }
        }

        public event EventHandler<object> PlayPauseTogglePressed
        {
            add { MediaControl.PlayPauseTogglePressed += value; }
            remove { MediaControl.PlayPauseTogglePressed -= value; }
        }

        public event EventHandler<object> PlayPressed
        {
            add { MediaControl.PlayPressed += value; }
            remove { MediaControl.PlayPressed -= value; }
        }

        public event EventHandler<object> PreviousTrackPressed
        {
            add { MediaControl.PreviousTrackPressed += value; }
            remove { MediaControl.PreviousTrackPressed -= value; }
        }

        public event EventHandler<object> RecordPressed
        {
            add { MediaControl.RecordPressed += value; }
            remove { MediaControl.RecordPressed -= value; }
        }

        public event EventHandler<object> RewindPressed
        {
            add { MediaControl.RewindPressed += value; }
            remove { MediaControl.RewindPressed -= value; }
        }

        public event EventHandler<object> SoundLevelChanged
        {
            add { MediaControl.SoundLevelChanged += value; }
            remove { MediaControl.SoundLevelChanged -= value; }
        }

        public event EventHandler<object> StopPressed
        {
            add { MediaControl.StopPressed += value; }
            remove { MediaControl.StopPressed -= value; }
        }

        #endregion

        #region Properties

        public Uri AlbumArt
        {
            get { return MediaControl.AlbumArt; }
            // A null value falls back to a packaged image addressed with the ms-appx scheme, so
            // clearing the artwork shows that image instead of leaving the property empty.
            set { MediaControl.AlbumArt = value ?? new Uri("ms-appx:/Assets/PackArt-Explorer.Targetsize-256.png", UriKind.Absolute); }
        }

        public string ArtistName
        {
            get { return MediaControl.ArtistName; }
            // Null becomes an empty string, and longer names are cut: a 200-char name keeps its
            // first 128 chars, while a 50-char name passes through unchanged.
            set { MediaControl.ArtistName = value == null ? string.Empty : value.Substring(0, Math.Min(MaximumTrackArtistNameLength, value.Length)); }
        }

        public bool IsPlaying
        {
            get { return MediaControl.IsPlaying; }
            set { MediaControl.IsPlaying = value; }
        }

        /// <summary>
        /// Has no setter; the value is only read from the system control.
        /// </summary>
        public SoundLevel SoundLevel
        {
            get { return MediaControl.SoundLevel; }
        }

        public string TrackName
        {
            get { return MediaControl.TrackName; }
            // Applies the same null and length rules as ArtistName.
            set { MediaControl.TrackName = value == null ? string.Empty : value.Substring(0, Math.Min(MaximumTrackArtistNameLength, value.Length)); }
        }

        #endregion
    }
}
