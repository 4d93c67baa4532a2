// Stand-in for Windows.Storage.Streams.RandomAccessStreamReference (Windows Runtime): a stream to open
// later, from a file, an app URI, an http(s) URI or a stream.
using System;
using System.IO;
using System.Net.Http;
using System.Runtime.InteropServices.WindowsRuntime;
using System.Threading.Tasks;
using Windows.Foundation;

namespace Windows.Storage.Streams
{
    public sealed class RandomAccessStreamReference : IRandomAccessStreamReference
    {
        private static readonly HttpClient Http = new HttpClient();
        private readonly Func<Task<IRandomAccessStreamWithContentType>> open;

        private RandomAccessStreamReference(Func<Task<IRandomAccessStreamWithContentType>> open)
        {
            this.open = open;
        }

        public static RandomAccessStreamReference CreateFromFile(IStorageFile file)
        {
            return new RandomAccessStreamReference(() => file.OpenReadAsync().AsTask());
        }

        public static RandomAccessStreamReference CreateFromStream(IRandomAccessStream stream)
        {
            return new RandomAccessStreamReference(() =>
            {
                var withType = stream as IRandomAccessStreamWithContentType;
                if (withType == null)
                {
                    var copy = new MemoryStream();
                    var netStream = stream.CloneStream().AsStream();
                    netStream.CopyTo(copy);
                    copy.Position = 0;
                    withType = new NetStreamAdapter(copy, true);
                }

                return Task.FromResult(withType);
            });
        }

        public static RandomAccessStreamReference CreateFromUri(Uri uri)
        {
            if (uri == null)
            {
                throw new ArgumentNullException("uri");
            }

            return new RandomAccessStreamReference(async () =>
            {
                if (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps)
                {
                    using (var response = await Http.GetAsync(uri))
                    {
                        response.EnsureSuccessStatusCode();
                        var bytes = await response.Content.ReadAsByteArrayAsync();
                        string type = response.Content.Headers.ContentType != null ? response.Content.Headers.ContentType.MediaType : "application/octet-stream";
                        return (IRandomAccessStreamWithContentType)new NetStreamAdapter(new MemoryStream(bytes), true, type);
                    }
                }

                if (uri.IsFile)
                {
                    return await StorageFile.GetFileFromPathAsync(uri.LocalPath).AsTask().ContinueWith(t => t.Result.OpenReadAsync().AsTask()).Unwrap();
                }

                var file = await StorageFile.GetFileFromApplicationUriAsync(uri);
                return await file.OpenReadAsync();
            });
        }

        public IAsyncOperation<IRandomAccessStreamWithContentType> OpenReadAsync()
        {
            return AsyncInfo.Run(token => this.open());
        }
    }
}
