using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Nokia.Media.MusicClient.Models.Media
{
    /// <summary>
    /// A page's media element (the store's clip player) as the view models see it.
    /// </summary>
    public sealed class MediaElementAdapter : IMediaElement
    {
        private readonly MediaElement _element;

        public MediaElementAdapter(MediaElement element)
        {
            if (element == null)
            {
                throw new ArgumentNullException("element");
            }

            _element = element;
        }

        public event RoutedEventHandler BufferingProgressChanged
        {
            add { _element.BufferingProgressChanged += value; }
            remove { _element.BufferingProgressChanged -= value; }
        }

        public event RoutedEventHandler CurrentStateChanged
        {
            add { _element.CurrentStateChanged += value; }
            remove { _element.CurrentStateChanged -= value; }
        }

        public event RoutedEventHandler DownloadProgressChanged
        {
            add { _element.DownloadProgressChanged += value; }
            remove { _element.DownloadProgressChanged -= value; }
        }

        public event RoutedEventHandler MediaEnded
        {
            add { _element.MediaEnded += value; }
            remove { _element.MediaEnded -= value; }
        }

        public event EventHandler<ExceptionRoutedEventArgs> MediaFailed
        {
            add { _element.MediaFailed += value; }
            remove { _element.MediaFailed -= value; }
        }

        public event RoutedEventHandler MediaOpened
        {
            add { _element.MediaOpened += value; }
            remove { _element.MediaOpened -= value; }
        }

        public double BufferingProgress
        {
            get { return _element.BufferingProgress; }
        }

        public TimeSpan BufferingTime
        {
            get { return _element.BufferingTime; }
        }

        public MediaElementState CurrentState
        {
            get { return _element.CurrentState; }
        }

        public double DownloadProgress
        {
            get { return _element.DownloadProgress; }
        }

        public double DownloadProgressOffset
        {
            get { return _element.DownloadProgressOffset; }
        }

        public Duration NaturalDuration
        {
            get { return _element.NaturalDuration; }
        }

        public TimeSpan Position
        {
            get { return _element.Position; }
        }

        public Uri Source
        {
            get { return _element.Source; }
            set { _element.Source = value; }
        }

        public void Stop()
        {
            _element.Stop();
        }
    }
}
