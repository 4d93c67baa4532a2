// Stand-in for android.media.RemoteControlClient (lock-screen controls: the state and metadata are kept).
using Android.App;

namespace Android.Media
{
    public class RemoteControlClient : Java.Lang.Object
    {
        public const int PlaystatePlaying = 3;
        public const int PlaystatePaused = 2;
        public const int PlaystateStopped = 1;
        public const int PlaystateBuffering = 8;
        public const int FlagKeyMediaPlayPause = 8;
        public const int FlagKeyMediaNext = 128;
        public const int FlagKeyMediaPrevious = 1;
        public const int FlagKeyMediaPlay = 4;
        public const int FlagKeyMediaPause = 16;
        public const int FlagKeyMediaStop = 32;

        public RemoteControlClient(PendingIntent mediaButtonIntent)
        {
        }

        public int PlaybackState { get; private set; }

        public void SetPlaybackState(int state)
        {
            PlaybackState = state;
        }

        public void SetPlaybackState(RemoteControlPlayState state)
        {
            PlaybackState = (int)state;
        }

        public void SetTransportControlFlags(int transportControlFlags)
        {
        }

        public void SetTransportControlFlags(RemoteControlFlags transportControlFlags)
        {
        }

        public MetadataEditor EditMetadata(bool startEmpty)
        {
            return new MetadataEditor(this);
        }

        public string Title { get; internal set; }

        public string Artist { get; internal set; }

        public class MetadataEditor : Java.Lang.Object
        {
            private readonly RemoteControlClient _client;

            internal MetadataEditor(RemoteControlClient client)
            {
                _client = client;
            }

            public MetadataEditor PutString(MetadataKey key, string value)
            {
                if (key == MetadataKey.Title) _client.Title = value;
                if (key == MetadataKey.Artist) _client.Artist = value;
                return this;
            }

            public MetadataEditor PutLong(MetadataKey key, long value)
            {
                return this;
            }

            public MetadataEditor PutBitmap(int key, Android.Graphics.Bitmap bitmap)
            {
                return this;
            }

            public MetadataEditor PutBitmap(BitmapKey key, Android.Graphics.Bitmap bitmap)
            {
                return this;
            }

            public void Clear()
            {
                _client.Title = null;
                _client.Artist = null;
            }

            public void Apply()
            {
            }
        }
    }
}
