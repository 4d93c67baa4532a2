/*
 * Contract wrapping system media-transport controls: one event per transport button press plus
 * sound-level changes, and settable track, artist, album art and playing state for display.
 */
using System;
using Windows.Media;
using Windows.Media.Core;

namespace Nokia.Entertainment.Music.Client.Proxy
{
    internal interface IMediaControlProxy
    {
        event EventHandler<object> ChannelDownPressed;

        event EventHandler<object> ChannelUpPressed;

        event EventHandler<object> FastForwardPressed;

        event EventHandler<object> NextTrackPressed;

        event EventHandler<object> PausePressed;

        event EventHandler<object> PlayPauseTogglePressed;

        event EventHandler<object> PlayPressed;

        event EventHandler<object> PreviousTrackPressed;

        event EventHandler<object> RecordPressed;

        event EventHandler<object> RewindPressed;

        event EventHandler<object> SoundLevelChanged;

        event EventHandler<object> StopPressed;

        Uri AlbumArt { get; set; }

        string ArtistName { get; set; }

        bool IsPlaying { get; set; }

        /// <summary>
        /// Read-only, unlike the display properties; listen to SoundLevelChanged to learn when it
        /// changes.
        /// </summary>
        SoundLevel SoundLevel { get; }

        string TrackName { get; set; }
    }
}
