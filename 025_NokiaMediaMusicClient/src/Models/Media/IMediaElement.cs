/*
 * Abstracts a media element over the platform media types. It has six events for buffering, state,
 * download, end, failure and opening, read-only progress and timing values, a settable Source, and
 * Stop.
 */
using System;
using System.Windows;
using System.Windows.Media;

namespace Nokia.Media.MusicClient.Models.Media
{
    public interface IMediaElement
    {
        event RoutedEventHandler BufferingProgressChanged;
        event RoutedEventHandler CurrentStateChanged;
        event RoutedEventHandler DownloadProgressChanged;
        event RoutedEventHandler MediaEnded;
        /// <summary>
        /// MediaFailed is the only one of these events that carries exception details.
        /// </summary>
        event EventHandler<ExceptionRoutedEventArgs> MediaFailed;
        event RoutedEventHandler MediaOpened;

        double BufferingProgress { get; }
        TimeSpan BufferingTime { get; }
        MediaElementState CurrentState { get; }
        double DownloadProgress { get; }
        double DownloadProgressOffset { get; }
        Duration NaturalDuration { get; }
        TimeSpan Position { get; }
        Uri Source { get; set; }

        void Stop();
    }
}
