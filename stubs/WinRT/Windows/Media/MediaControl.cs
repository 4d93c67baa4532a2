// Stand-in for Windows.Media.MediaControl (Windows 8): the system media controls. No hardware media
// keys exist here, so the Pressed events are never raised; the sound level is Full.
using System;

namespace Windows.Media
{
    public static class MediaControl
    {
        public static event EventHandler<object> ChannelDownPressed;

        public static event EventHandler<object> ChannelUpPressed;

        public static event EventHandler<object> FastForwardPressed;

        public static event EventHandler<object> NextTrackPressed;

        public static event EventHandler<object> PausePressed;

        public static event EventHandler<object> PlayPauseTogglePressed;

        public static event EventHandler<object> PlayPressed;

        public static event EventHandler<object> PreviousTrackPressed;

        public static event EventHandler<object> RecordPressed;

        public static event EventHandler<object> RewindPressed;

        public static event EventHandler<object> SoundLevelChanged;

        public static event EventHandler<object> StopPressed;

        public static Uri AlbumArt { get; set; }

        public static string ArtistName { get; set; }

        public static string TrackName { get; set; }

        public static bool IsPlaying { get; set; }

        public static SoundLevel SoundLevel
        {
            get { return SoundLevel.Full; }
        }
    }
}
