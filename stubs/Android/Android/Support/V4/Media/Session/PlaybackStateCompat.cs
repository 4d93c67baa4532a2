// Stand-in for the support library's PlaybackStateCompat.
using System.Collections.Generic;

namespace Android.Support.V4.Media.Session
{
    public class PlaybackStateCompat : Java.Lang.Object
    {
        public const int StateNone = 0;
        public const int StateStopped = 1;
        public const int StatePaused = 2;
        public const int StatePlaying = 3;
        public const int StateBuffering = 6;
        public const int StateError = 7;
        public const long ActionStop = 1;
        public const long ActionPause = 2;
        public const long ActionPlay = 4;
        public const long ActionSkipToPrevious = 16;
        public const long ActionSkipToNext = 32;
        public const long ActionPlayPause = 512;
        public const long ActionPlayFromMediaId = 1024;

        public int State { get; private set; }

        public long Position { get; private set; }

        public long Actions { get; private set; }

        public IList<string> CustomActions { get; } = new List<string>();

        public override string ToString()
        {
            return "state=" + State + " position=" + Position;
        }

        public class Builder : Java.Lang.Object
        {
            private readonly PlaybackStateCompat _state = new PlaybackStateCompat();

            public Builder()
            {
            }

            public Builder SetState(int state, long position, float playbackSpeed, long updateTime)
            {
                _state.State = state;
                _state.Position = position;
                return this;
            }

            public Builder SetState(int state, long position, float playbackSpeed)
            {
                return SetState(state, position, playbackSpeed, 0);
            }

            public Builder SetActions(long capabilities)
            {
                _state.Actions = capabilities;
                return this;
            }

            public Builder AddCustomAction(string action, string name, int icon)
            {
                _state.CustomActions.Add(action);
                return this;
            }

            public Builder SetErrorMessage(string error)
            {
                return this;
            }

            public PlaybackStateCompat Build()
            {
                return _state;
            }
        }
    }
}
