// Stand-in for Windows.UI.Xaml.Controls.MediaElement (Windows Runtime). There is no audio output
// here: playback is simulated by a clock. A source opens (MediaOpened, then Playing when AutoPlay),
// Position runs while Playing, and MediaEnded comes when it reaches NaturalDuration: the number of
// seconds in the WINRT_MEDIA_SECONDS environment variable (default 30) for every source. A local file
// source that does not exist fails (MediaFailed).
using System;
using System.Diagnostics;
using System.IO;
using Windows.Media.PlayTo;
using Windows.Storage.Streams;
using Windows.UI.Xaml.Media;

namespace Windows.UI.Xaml.Controls
{
    public sealed class MediaElement : FrameworkElement
    {
        public static readonly DependencyProperty SourceProperty =
            DependencyProperty.Register("Source", typeof(Uri), typeof(MediaElement), new PropertyMetadata(null, (d, e) => ((MediaElement)d).Open(e.NewValue as Uri)));

        public static readonly DependencyProperty AutoPlayProperty =
            DependencyProperty.Register("AutoPlay", typeof(bool), typeof(MediaElement), new PropertyMetadata(true));

        public static readonly DependencyProperty AudioCategoryProperty =
            DependencyProperty.Register("AudioCategory", typeof(AudioCategory), typeof(MediaElement), null);

        public static readonly DependencyProperty CurrentStateProperty =
            DependencyProperty.Register("CurrentState", typeof(MediaElementState), typeof(MediaElement), null);

        public static readonly DependencyProperty PositionProperty =
            DependencyProperty.Register("Position", typeof(TimeSpan), typeof(MediaElement), null);

        public static readonly DependencyProperty VolumeProperty =
            DependencyProperty.Register("Volume", typeof(double), typeof(MediaElement), new PropertyMetadata(0.5));

        public static readonly DependencyProperty IsMutedProperty =
            DependencyProperty.Register("IsMuted", typeof(bool), typeof(MediaElement), null);

        private readonly Stopwatch _clock = new Stopwatch();
        private readonly DispatcherTimer _timer = new DispatcherTimer();
        private TimeSpan _startPosition;
        private bool _opened;

        public MediaElement()
        {
            _timer.Tick += (s, e) => CheckEnded();
            PlayToSource = new PlayToSource();
        }

        public event RoutedEventHandler CurrentStateChanged;

        public event RoutedEventHandler MediaOpened;

        public event RoutedEventHandler MediaEnded;

        public event ExceptionRoutedEventHandler MediaFailed;

        public event RoutedEventHandler SeekCompleted;

        public Uri Source
        {
            get => (Uri)GetValue(SourceProperty);
            set => SetValue(SourceProperty, value);
        }

        public bool AutoPlay
        {
            get => (bool)GetValue(AutoPlayProperty);
            set => SetValue(AutoPlayProperty, value);
        }

        public AudioCategory AudioCategory
        {
            get => (AudioCategory)GetValue(AudioCategoryProperty);
            set => SetValue(AudioCategoryProperty, value);
        }

        public MediaElementState CurrentState => (MediaElementState)GetValue(CurrentStateProperty);

        public double Volume
        {
            get => (double)GetValue(VolumeProperty);
            set => SetValue(VolumeProperty, value);
        }

        public bool IsMuted
        {
            get => (bool)GetValue(IsMutedProperty);
            set => SetValue(IsMutedProperty, value);
        }

        public TimeSpan Position
        {
            get
            {
                var position = _startPosition + _clock.Elapsed;
                var length = TrackLength;
                return _opened && position > length ? length : position;
            }

            set
            {
                _startPosition = value;
                if (_clock.IsRunning) { _clock.Restart(); StartEndTimer(); }
                else _clock.Reset();
                SetValue(PositionProperty, value);
                SeekCompleted?.Invoke(this, new RoutedEventArgs { OriginalSource = this });
            }
        }

        public Duration NaturalDuration => _opened ? new Duration(TrackLength) : Duration.Automatic;

        public PlayToSource PlayToSource { get; private set; }

        /// <summary>The simulated length of every track.</summary>
        private static TimeSpan TrackLength
        {
            get
            {
                int seconds;
                return TimeSpan.FromSeconds(int.TryParse(Environment.GetEnvironmentVariable("WINRT_MEDIA_SECONDS"), out seconds) && seconds > 0 ? seconds : 30);
            }
        }

        public void SetSource(IRandomAccessStream stream, string mimeType)
        {
            if (stream == null) throw new ArgumentNullException(nameof(stream));
            Open(new Uri("stream:" + mimeType, UriKind.RelativeOrAbsolute));
        }

        public void Play()
        {
            if (!_opened) return;
            if (CurrentState == MediaElementState.Stopped && Position >= TrackLength) Position = TimeSpan.Zero;
            _clock.Start();
            StartEndTimer();
            SetState(MediaElementState.Playing);
        }

        public void Pause()
        {
            if (!_opened) return;
            _clock.Stop();
            _timer.Stop();
            SetState(MediaElementState.Paused);
        }

        public void Stop()
        {
            if (!_opened) return;
            _clock.Reset();
            _startPosition = TimeSpan.Zero;
            _timer.Stop();
            SetState(MediaElementState.Stopped);
        }

        private void Open(Uri source)
        {
            _clock.Reset();
            _timer.Stop();
            _startPosition = TimeSpan.Zero;
            _opened = false;
            if (source == null)
            {
                SetState(MediaElementState.Closed);
                return;
            }

            SetState(MediaElementState.Opening);
            Window.Current.Dispatcher.BeginInvoke(() =>
            {
                if (!Equals(Source, source) && !source.OriginalString.StartsWith("stream:", StringComparison.Ordinal)) return;
                if (source.IsAbsoluteUri && source.IsFile && !File.Exists(source.LocalPath))
                {
                    SetState(MediaElementState.Closed);
                    MediaFailed?.Invoke(this, new ExceptionRoutedEventArgs("MF_MEDIA_ENGINE_ERR_SRC_NOT_SUPPORTED : HRESULT - 0x80070002") { OriginalSource = this });
                    return;
                }

                _opened = true;
                MediaOpened?.Invoke(this, new RoutedEventArgs { OriginalSource = this });
                if (AutoPlay) Play();
                else SetState(MediaElementState.Stopped);
            });
        }

        private void CheckEnded()
        {
            if (CurrentState != MediaElementState.Playing) return;
            if (_startPosition + _clock.Elapsed < TrackLength) { StartEndTimer(); return; }
            _clock.Stop();
            _timer.Stop();
            SetState(MediaElementState.Stopped);
            MediaEnded?.Invoke(this, new RoutedEventArgs { OriginalSource = this });
        }

        /// <summary>Ticks once when the track is due to end (rather than every quarter second, so the UI queue
        /// counts as idle while a track plays).</summary>
        private void StartEndTimer()
        {
            var left = TrackLength - (_startPosition + _clock.Elapsed);
            _timer.Interval = left > TimeSpan.FromMilliseconds(10) ? left : TimeSpan.FromMilliseconds(10);
            _timer.Start();
        }

        private void SetState(MediaElementState state)
        {
            if (CurrentState == state) return;
            SetValue(CurrentStateProperty, state);
            Console.Error.WriteLine("[media] " + state + (Source != null ? " " + Source.OriginalString : string.Empty));
            CurrentStateChanged?.Invoke(this, new RoutedEventArgs { OriginalSource = this });
        }
    }
}
