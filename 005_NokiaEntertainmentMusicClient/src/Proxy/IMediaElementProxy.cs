/*
 * Contract mirroring a XAML media element's playback surface: state, open, end, failure and
 * seek-end events, position and duration, source setting, transport commands and the PlayTo source
 * for casting.
 */
using System;
using Windows.Media.PlayTo;
using Windows.Storage.Streams;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Media;

namespace Nokia.Entertainment.Music.Client.Proxy
{
    internal interface IMediaElementProxy
    {
        event RoutedEventHandler CurrentStateChanged;

        event ExceptionRoutedEventHandler MediaFailed;

        event RoutedEventHandler MediaOpened;

        event RoutedEventHandler MediaEnded;

        event Action<TimeSpan> SeekEnded;

        AudioCategory AudioCategory { get; set; }

        bool AutoPlay { get; set; }

        TimeSpan Position { get; set; }

        TimeSpan NaturalDuration { get; }

        MediaElementState CurrentState { get; }

        Uri Source { get; set; }

        void Stop();

        void Pause();

        void Play();

        /// <summary>
        /// Alternative to setting Source, for playing from a stream with an explicit MIME type.
        /// </summary>
        void SetSource(IRandomAccessStream stream, string mimeType);

        PlayToSource PlayToSource { get; }
    }
}
