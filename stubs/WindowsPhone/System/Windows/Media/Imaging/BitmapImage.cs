// Stand-in for Silverlight's System.Windows.Media.Imaging.BitmapImage (keeps the URI; local images are measured, none are drawn).
namespace System.Windows.Media.Imaging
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

        public event EventHandler<ExceptionRoutedEventArgs> ImageFailed;

        public event EventHandler<RoutedEventArgs> ImageOpened;

        public event EventHandler<DownloadProgressEventArgs> DownloadProgress;

        public override string ToString() => UriSource?.OriginalString ?? base.ToString();
    }
}
