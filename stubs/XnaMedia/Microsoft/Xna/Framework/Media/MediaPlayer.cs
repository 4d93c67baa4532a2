// Stand-in for Microsoft.Xna.Framework.Media.MediaPlayer (the phone's foreground media player). Nothing plays here:
// it keeps its state and the song last asked for.
using System;

namespace Microsoft.Xna.Framework.Media
{
    public static class MediaPlayer
    {
        private static MediaState _state = MediaState.Stopped;

        public static event EventHandler<EventArgs> MediaStateChanged;

        public static MediaState State
        {
            get { return _state; }
        }

        public static bool GameHasControl
        {
            get { return true; }
        }

        public static Song CurrentSong { get; private set; }

        public static void Play(Song song)
        {
            CurrentSong = song;
            SetState(MediaState.Playing);
        }

        public static void Pause()
        {
            if (_state == MediaState.Playing)
            {
                SetState(MediaState.Paused);
            }
        }

        public static void Resume()
        {
            if (_state == MediaState.Paused)
            {
                SetState(MediaState.Playing);
            }
        }

        public static void Stop()
        {
            SetState(MediaState.Stopped);
        }

        private static void SetState(MediaState state)
        {
            if (_state == state)
            {
                return;
            }

            _state = state;
            var handler = MediaStateChanged;
            if (handler != null)
            {
                handler(null, EventArgs.Empty);
            }
        }
    }
}
