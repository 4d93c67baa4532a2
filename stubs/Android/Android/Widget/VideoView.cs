// Stand-in for android.widget.VideoView (no video is decoded: a set URI is "prepared" at once; playing runs on the clock).
using System;
using Android.Content;
using Android.Media;
using Android.Runtime;
using Android.Util;

namespace Android.Widget
{
    public class VideoView : SurfaceViewBase, StandIn.Android.IDescribedView
    {
        private MediaPlayer.IOnPreparedListener _prepared;
        private MediaPlayer.IOnErrorListener _error;
        private MediaPlayer.IOnCompletionListener _completion;
        private readonly MediaPlayer _player = new MediaPlayer();

        public VideoView(Context context) : base(context) { }
        public VideoView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected VideoView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public Android.Net.Uri VideoUri { get; private set; }

        public bool IsPlaying
        {
            get { return _player.IsPlaying; }
        }

        public void SetVideoURI(Android.Net.Uri uri)
        {
            VideoUri = uri;
            _player.Reset();
            _player.SetDataSource(uri.ToString());
            StandIn.Android.UiQueue.Post(() =>
            {
                _player.Prepare();
                _prepared?.OnPrepared(_player);
            }, TimeSpan.Zero, this);
        }

        public void SetVideoPath(string path)
        {
            SetVideoURI(Android.Net.Uri.Parse(path));
        }

        public void SetOnPreparedListener(MediaPlayer.IOnPreparedListener l) { _prepared = l; }
        public void SetOnErrorListener(MediaPlayer.IOnErrorListener l) { _error = l; }
        public void SetOnCompletionListener(MediaPlayer.IOnCompletionListener l) { _completion = l; }

        public void Start()
        {
            if (VideoUri != null) _player.Start();
        }

        public void Pause()
        {
            _player.Pause();
        }

        public void StopPlayback()
        {
            _player.Stop();
        }

        public void SeekTo(int msec)
        {
            _player.SeekTo(msec);
        }

        public void Resume()
        {
        }

        public string Describe()
        {
            return VideoUri == null ? "video (none)" : "video " + VideoUri + (IsPlaying ? " (playing)" : "");
        }
    }
}
