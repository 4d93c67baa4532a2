// Stand-in for Silverlight's System.Windows.Controls.MediaElement (Windows Phone): plays a media source in the page
// (store clips). Nothing is decoded: setting Source opens it (Opening, then Playing, MediaOpened); the clip "plays"
// for its length by the UI clock (MEDIA_ELEMENT_CLIP_SECONDS, default 30) and then ends (Stopped, MediaEnded).
// Printed as "[media] ...".
using System.Windows.Media;
using System.Windows.Threading;

namespace System.Windows.Controls
{
    public class MediaElement : FrameworkElement
    {
        private readonly DispatcherTimer _clock = new DispatcherTimer();
        private Uri _source;
        private DateTime _startedAt;
        private TimeSpan _positionAtPause;

        public MediaElement()
        {
            _clock.Tick += (sender, e) =>
            {
                _clock.Stop();
                _positionAtPause = NaturalDuration.TimeSpan;
                SetState(MediaElementState.Stopped);
                Console.WriteLine("[media] ended " + _source);
                MediaEnded?.Invoke(this, new RoutedEventArgs());
            };
        }

        public event RoutedEventHandler BufferingProgressChanged;

        public event RoutedEventHandler CurrentStateChanged;

        public event RoutedEventHandler DownloadProgressChanged;

        public event RoutedEventHandler MediaEnded;

        public event EventHandler<ExceptionRoutedEventArgs> MediaFailed;

        public event RoutedEventHandler MediaOpened;

        public bool AutoPlay { get; set; } = true;

        public double Volume { get; set; } = 0.5;

        public double BufferingProgress { get; private set; }

        public TimeSpan BufferingTime { get; set; }

        public MediaElementState CurrentState { get; private set; } = MediaElementState.Closed;

        public double DownloadProgress { get; private set; }

        public double DownloadProgressOffset { get; private set; }

        public Duration NaturalDuration { get; private set; } = Duration.Automatic;

        public TimeSpan Position
        {
            get
            {
                return CurrentState == MediaElementState.Playing ? _positionAtPause + (DateTime.UtcNow - _startedAt) : _positionAtPause;
            }

            set
            {
                _positionAtPause = value;
                _startedAt = DateTime.UtcNow;
            }
        }

        public Uri Source
        {
            get
            {
                return _source;
            }

            set
            {
                _clock.Stop();
                _source = value;
                _positionAtPause = TimeSpan.Zero;
                if (value == null)
                {
                    SetState(MediaElementState.Closed);
                    return;
                }

                SetState(MediaElementState.Opening);
                Dispatcher.BeginInvoke(Open);
            }
        }

        public void Play()
        {
            if (_source == null || CurrentState == MediaElementState.Playing)
            {
                return;
            }

            _startedAt = DateTime.UtcNow;
            var remaining = NaturalDuration.TimeSpan - _positionAtPause;
            _clock.Interval = remaining > TimeSpan.Zero ? remaining : TimeSpan.FromMilliseconds(1);
            _clock.Start();
            SetState(MediaElementState.Playing);
            Console.WriteLine("[media] playing " + _source);
        }

        public void Pause()
        {
            if (CurrentState == MediaElementState.Playing)
            {
                _positionAtPause = Position;
                _clock.Stop();
                SetState(MediaElementState.Paused);
            }
        }

        public void Stop()
        {
            _clock.Stop();
            _positionAtPause = TimeSpan.Zero;
            if (_source != null)
            {
                SetState(MediaElementState.Stopped);
                Console.WriteLine("[media] stopped " + _source);
            }
        }

        private void Open()
        {
            if (_source == null)
            {
                return;
            }

            if (_source.IsAbsoluteUri && !(_source.Scheme == Uri.UriSchemeHttp || _source.Scheme == Uri.UriSchemeHttps || _source.IsFile))
            {
                SetState(MediaElementState.Closed);
                MediaFailed?.Invoke(this, new ExceptionRoutedEventArgs(new InvalidOperationException("Cannot open " + _source)));
                return;
            }

            int seconds;
            if (!int.TryParse(Environment.GetEnvironmentVariable("MEDIA_ELEMENT_CLIP_SECONDS"), out seconds) || seconds <= 0)
            {
                seconds = 30;
            }

            NaturalDuration = new Duration(TimeSpan.FromSeconds(seconds));
            BufferingProgress = 1;
            DownloadProgress = 1;
            BufferingProgressChanged?.Invoke(this, new RoutedEventArgs());
            DownloadProgressChanged?.Invoke(this, new RoutedEventArgs());
            SetState(MediaElementState.Stopped);
            MediaOpened?.Invoke(this, new RoutedEventArgs());
            if (AutoPlay)
            {
                Play();
            }
        }

        private void SetState(MediaElementState state)
        {
            if (CurrentState == state)
            {
                return;
            }

            CurrentState = state;
            CurrentStateChanged?.Invoke(this, new RoutedEventArgs());
        }
    }
}
