// Stand-in for Windows.UI.Xaml.Media.Imaging.BitmapImage (Windows Runtime) (keeps the URI; local images are measured, none are drawn).
using System;
namespace Windows.UI.Xaml.Media.Imaging
{
    public sealed class BitmapImage : BitmapSource
    {
        public BitmapImage()
        {
        }

        public BitmapImage(Uri uriSource)
        {
            UriSource = uriSource;
        }

        public Uri UriSource { get; set; }

        public BitmapCreateOptions CreateOptions { get; set; }

        public int DecodePixelWidth { get; set; }

        public int DecodePixelHeight { get; set; }

        public event ExceptionRoutedEventHandler ImageFailed;

        public event RoutedEventHandler ImageOpened;

        public event EventHandler<DownloadProgressEventArgs> DownloadProgress;

        public override string ToString() => UriSource?.OriginalString ?? base.ToString();
    }
}
