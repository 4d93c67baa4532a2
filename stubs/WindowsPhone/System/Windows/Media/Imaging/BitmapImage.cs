// Stand-in for Silverlight's System.Windows.Media.Imaging.BitmapImage (keeps the URI; local images are measured, none are drawn).
// Setting UriSource (with ImageOpened/ImageFailed handlers) raises ImageOpened on the UI queue when the image is there (one
// of the app's own, isostore:, or a web image the phone downloads), ImageFailed when it is not.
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

        public Uri UriSource
        {
            get => _uriSource;
            set
            {
                _uriSource = value;
                if (value != null && (ImageOpened != null || ImageFailed != null))
                {
                    Deployment.Current.Dispatcher.BeginInvoke(() => RaiseLoaded(value));
                }
            }
        }

        public BitmapCreateOptions CreateOptions { get; set; }

        public int DecodePixelWidth { get; set; }

        public int DecodePixelHeight { get; set; }

        public event EventHandler<ExceptionRoutedEventArgs> ImageFailed;

        public event EventHandler<RoutedEventArgs> ImageOpened;

        public event EventHandler<DownloadProgressEventArgs> DownloadProgress;

        private Uri _uriSource;

        private void RaiseLoaded(Uri source)
        {
            if (!ReferenceEquals(source, _uriSource))
            {
                return;
            }

            bool? found = null;
            if (!source.IsAbsoluteUri)
            {
                using (var stream = StandIn.WindowsPhone.ResourceLocator.Open(source))
                {
                    found = stream != null;
                }
            }
            else if (source.Scheme == "isostore")
            {
                using (var store = System.IO.IsolatedStorage.IsolatedStorageFile.GetUserStoreForApplication())
                {
                    found = store.FileExists(source.AbsolutePath.TrimStart('/'));
                }
            }
            else if (source.Scheme == Uri.UriSchemeHttp || source.Scheme == Uri.UriSchemeHttps)
            {
                System.Threading.Tasks.Task.Run(async () =>
                {
                    bool ok;
                    try
                    {
                        using (var client = new System.Net.Http.HttpClient { Timeout = TimeSpan.FromSeconds(30) })
                        using (var response = await client.GetAsync(source).ConfigureAwait(false))
                        {
                            ok = response.IsSuccessStatusCode;
                        }
                    }
                    catch (Exception)
                    {
                        ok = false;
                    }

                    Deployment.Current.Dispatcher.BeginInvoke(() => RaiseResult(source, ok));
                });
                return;
            }

            if (found.HasValue)
            {
                RaiseResult(source, found.Value);
            }
        }

        private void RaiseResult(Uri source, bool found)
        {
            if (!ReferenceEquals(source, _uriSource))
            {
                return;
            }

            if (found)
            {
                ImageOpened?.Invoke(this, new RoutedEventArgs { OriginalSource = this });
            }
            else
            {
                ImageFailed?.Invoke(this, new ExceptionRoutedEventArgs(new System.IO.FileNotFoundException("No image at " + source.OriginalString)));
            }
        }

        public override string ToString() => UriSource?.OriginalString ?? base.ToString();
    }
}
