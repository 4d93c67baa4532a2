// Stand-in for android.media.MediaPlayer: a plain stand-in (no audio). Preparing succeeds at once for any source; a
// started track "plays" on the clock (CurrentPosition advances) and completes after its duration (a stand-in length).
using System;
using System.Diagnostics;
using System.Linq;

namespace Android.Media
{
    public class MediaPlayer : Java.Lang.Object
    {
        /// <summary>How long every stand-in track lasts (ms); tests may shorten it.</summary>
        public static int StandInTrackDurationMs { get; set; } = 180000;

        /// <summary>
        /// This source's length: a source address may state it ("durationms=N" in its query, as the
        /// stand-in servers' short clips such as adverts do); any other lasts StandInTrackDurationMs.
        /// </summary>
        private int TrackMs
        {
            get
            {
                var at = DataSource == null ? -1 : DataSource.IndexOf("durationms=", StringComparison.Ordinal);
                int length;
                if (at >= 0 && int.TryParse(new string(DataSource.Substring(at + 11).TakeWhile(char.IsDigit).ToArray()), out length)) return length;
                return StandInTrackDurationMs;
            }
        }

        private readonly Stopwatch _clock = new Stopwatch();
        private int _startPosition;
        private bool _prepared;
        private IOnPreparedListener _preparedListener;
        private IOnCompletionListener _completionListener;
        private IOnErrorListener _errorListener;
        private IOnInfoListener _infoListener;
        private IOnBufferingUpdateListener _bufferingListener;
        private IOnSeekCompleteListener _seekListener;
        private int _generation;

        public MediaPlayer()
        {
        }

        public string DataSource { get; private set; }

        public bool IsPlaying
        {
            get { return _clock.IsRunning; }
        }

        public bool Looping { get; set; }

        public float LeftVolume { get; private set; } = 1f;

        public int Duration
        {
            get { return _prepared ? TrackMs : -1; }
        }

        public int CurrentPosition
        {
            get { return Math.Min(TrackMs, _startPosition + (int)_clock.ElapsedMilliseconds); }
        }

        public int AudioSessionId
        {
            get { return 1; }
        }

        public void SetAudioStreamType(Stream streamtype)
        {
        }

        public void SetDataSource(string path)
        {
            if (string.IsNullOrEmpty(path)) throw new Java.Lang.IllegalArgumentException("path");
            DataSource = path;
        }

        public void SetDataSource(Android.Content.Context context, Android.Net.Uri uri)
        {
            SetDataSource(uri.ToString());
        }

        public void SetDataSource(Java.IO.FileDescriptor fd)
        {
            DataSource = "fd";
        }

        public void Prepare()
        {
            if (DataSource == null) throw new Java.Lang.IllegalStateException("no data source");
            _prepared = true;
        }

        public void PrepareAsync()
        {
            if (DataSource == null) throw new Java.Lang.IllegalStateException("no data source");
            int generation = _generation;
            StandIn.Android.UiQueue.Post(() =>
            {
                if (generation != _generation) return;
                _prepared = true;
                Prepared?.Invoke(this, EventArgs.Empty);
                _preparedListener?.OnPrepared(this);
            }, TimeSpan.FromMilliseconds(10), this);
        }

        public void Start()
        {
            if (!_prepared) throw new Java.Lang.IllegalStateException("start called in state idle");
            if (_clock.IsRunning) return;
            _clock.Start();
            ScheduleCompletion();
        }

        private void ScheduleCompletion()
        {
            int generation = ++_generation;
            long remaining = Math.Max(0, TrackMs - CurrentPosition);
            StandIn.Android.UiQueue.Post(() =>
            {
                if (generation != _generation || !_clock.IsRunning) return;
                _clock.Reset();
                _startPosition = TrackMs;
                if (Looping)
                {
                    _startPosition = 0;
                    Start();
                    return;
                }
                Completion?.Invoke(this, EventArgs.Empty);
                _completionListener?.OnCompletion(this);
            }, TimeSpan.FromMilliseconds(remaining), this);
        }

        public void Pause()
        {
            if (!_clock.IsRunning) return;
            _startPosition = CurrentPosition;
            _clock.Reset();
            _generation++;
        }

        public void Stop()
        {
            _startPosition = 0;
            _clock.Reset();
            _prepared = false;
            _generation++;
        }

        public void SeekTo(int msec)
        {
            bool playing = _clock.IsRunning;
            _startPosition = Math.Max(0, Math.Min(msec, TrackMs));
            _clock.Reset();
            if (playing)
            {
                _clock.Start();
                ScheduleCompletion();
            }
            SeekComplete?.Invoke(this, EventArgs.Empty);
            _seekListener?.OnSeekComplete(this);
        }

        public void Reset()
        {
            Stop();
            DataSource = null;
        }

        public void Release()
        {
            Reset();
            StandIn.Android.UiQueue.Remove(this, null);
        }

        public void SetVolume(float leftVolume, float rightVolume)
        {
            LeftVolume = leftVolume;
        }

        public void SetWakeMode(Android.Content.Context context, Android.OS.WakeLockFlags mode)
        {
        }

        /// <summary>The stand-in's way to make the player fail as a broken stream would (what=1 unknown).</summary>
        public void RaiseError(MediaError what, int extra)
        {
            _clock.Reset();
            bool handled = false;
            if (Error != null)
            {
                var args = new ErrorEventArgs(true, what, extra);
                Error(this, args);
                handled = args.Handled;
            }
            if (_errorListener != null) handled |= _errorListener.OnError(this, what, extra);
            if (!handled)
            {
                Completion?.Invoke(this, EventArgs.Empty);
                _completionListener?.OnCompletion(this);
            }
        }

        public event EventHandler Prepared;

        public event EventHandler Completion;

        public event EventHandler<ErrorEventArgs> Error;

        public event EventHandler<InfoEventArgs> Info;

        public event EventHandler<BufferingUpdateEventArgs> BufferingUpdate;

        public event EventHandler SeekComplete;

        public void SetOnPreparedListener(IOnPreparedListener listener) { _preparedListener = listener; }
        public void SetOnCompletionListener(IOnCompletionListener listener) { _completionListener = listener; }
        public void SetOnErrorListener(IOnErrorListener listener) { _errorListener = listener; }
        public void SetOnInfoListener(IOnInfoListener listener) { _infoListener = listener; }
        public void SetOnBufferingUpdateListener(IOnBufferingUpdateListener listener) { _bufferingListener = listener; }
        public void SetOnSeekCompleteListener(IOnSeekCompleteListener listener) { _seekListener = listener; }

        public interface IOnPreparedListener : Android.Runtime.IJavaObject
        {
            void OnPrepared(MediaPlayer mp);
        }

        public interface IOnCompletionListener : Android.Runtime.IJavaObject
        {
            void OnCompletion(MediaPlayer mp);
        }

        public interface IOnErrorListener : Android.Runtime.IJavaObject
        {
            bool OnError(MediaPlayer mp, MediaError what, int extra);
        }

        public interface IOnInfoListener : Android.Runtime.IJavaObject
        {
            bool OnInfo(MediaPlayer mp, MediaInfo what, int extra);
        }

        public interface IOnBufferingUpdateListener : Android.Runtime.IJavaObject
        {
            void OnBufferingUpdate(MediaPlayer mp, int percent);
        }

        public interface IOnSeekCompleteListener : Android.Runtime.IJavaObject
        {
            void OnSeekComplete(MediaPlayer mp);
        }

        public class ErrorEventArgs : EventArgs
        {
            public ErrorEventArgs(bool handled, MediaError what, int extra)
            {
                Handled = handled;
                What = what;
                Extra = extra;
            }

            public bool Handled { get; set; }

            public MediaError What { get; private set; }

            public int Extra { get; private set; }
        }

        public class InfoEventArgs : EventArgs
        {
            public bool Handled { get; set; }

            public MediaInfo What { get; set; }

            public int Extra { get; set; }
        }

        public class BufferingUpdateEventArgs : EventArgs
        {
            public int Percent { get; set; }
        }
    }
}
