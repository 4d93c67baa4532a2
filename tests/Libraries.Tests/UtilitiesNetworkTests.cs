using System;
using System.IO;
using System.IO.Compression;
using System.Text;
using System.Threading.Tasks;
using Nokia.Utilities.ImageCache;
using Nokia.Utilities.IO;
using Nokia.Utilities.Network;
using Nokia.Utilities.Serialisation;
using Xunit;

namespace Libraries.Tests
{
    /// <summary>041: web requests (with compressed answers) and the image cache over a local HTTP server.</summary>
    public class UtilitiesNetworkTests
    {
        private static Task<IWebResponse> Get(Uri uri)
        {
            var request = new HttpWebRequest();
            var done = new TaskCompletionSource<IWebResponse>();
            request.BeginGetResponse(uri, result => done.SetResult(request.EndGetResponse(result)), null);
            return done.Task;
        }

        [Theory]
        [InlineData("gzip")]
        [InlineData("deflate")]
        public async Task CompressedAnswerIsReadBackAsPlainText(string encoding)
        {
            const string Text = "{\"tracks\":[\"one\",\"two\",\"three\"]}";
            using var server = new LocalHttpServer(context =>
            {
                Assert.Contains("gzip", context.Request.Headers["Accept-Encoding"]);
                context.Response.AddHeader("Content-Encoding", encoding);
                var body = new MemoryStream();
                using (Stream zip = encoding == "gzip" ? new GZipStream(body, CompressionMode.Compress, true) : new DeflateStream(body, CompressionMode.Compress, true))
                {
                    var bytes = Encoding.UTF8.GetBytes(Text);
                    zip.Write(bytes, 0, bytes.Length);
                }

                context.Response.OutputStream.Write(body.ToArray(), 0, (int)body.Length);
            });

            using var response = (IHttpWebResponse)await Get(new Uri(server.BaseUri, "tracks"));

            Assert.Equal(System.Net.HttpStatusCode.OK, response.StatusCode);
            Assert.Equal(Text, response.GetResponseStream().AsString());
        }

        [Fact]
        public async Task RequestWithoutAUserAgentSendsThePhonesUserAgent()
        {
            string userAgent = null;
            using var server = new LocalHttpServer(context => userAgent = context.Request.UserAgent);

            using var response = (IHttpWebResponse)await Get(new Uri(server.BaseUri, "tracks"));

            Assert.Equal(UserAgentHeaderProvider.UserAgentHeader, userAgent);
        }

        [Fact]
        public void ImageIsDownloadedOnceThenAnsweredFromTheCache()
        {
            var image = new byte[] { 0x89, 0x50, 0x4E, 0x47, 1, 2, 3, 4 };
            using var server = new LocalHttpServer(context =>
            {
                context.Response.ContentLength64 = image.Length;
                context.Response.OutputStream.Write(image, 0, image.Length);
            });
            var serialiser = new Serialiser();
            var network = new Network();
            var pipeline = new ImageCachePipeline(new RequestFactory(), serialiser, network);
            var source = new Uri(server.BaseUri, "art/" + Guid.NewGuid().ToString("N") + ".png").ToString();

            Assert.False(pipeline.BeginRequest(new ImageCacheRequest { Source = source, FromCacheOnly = true }, null).Status);

            var downloaded = new TaskCompletionSource<IImageCacheResponse>();
            pipeline.BeginRequest(new ImageCacheRequest { Source = source }, r => downloaded.SetResult(r));
            Assert.True(downloaded.Task.Wait(TimeSpan.FromSeconds(10)));
            Assert.True(downloaded.Task.Result.Status);
            Assert.False(downloaded.Task.Result.IsFromCache);
            Assert.Equal(image, serialiser.CreateMemoryStream(downloaded.Task.Result.IsolatedStoragePath).ToArray());

            network.IsNetworkAvailable = false;
            var cached = pipeline.BeginRequest(new ImageCacheRequest { Source = source, FromCacheOnly = true }, null);
            Assert.True(cached.Status);
            Assert.True(cached.IsFromCache);
            Assert.Equal(1, server.Requests);
            serialiser.Destroy(cached.IsolatedStoragePath);
        }

        [Fact]
        public void ImageIsNotDownloadedOffWifiWhenWifiOnlyOrWhileOffline()
        {
            using var server = new LocalHttpServer(context => { });
            var network = new Network();
            var pipeline = new ImageCachePipeline(new RequestFactory(), new Serialiser(), network);
            var source = new Uri(server.BaseUri, Guid.NewGuid().ToString("N")).ToString();
            IImageCacheResponse answered = null;

            var response = pipeline.BeginRequest(new ImageCacheRequest { Source = source, OnWifiOnly = true }, r => answered = r);
            network.IsNetworkAvailable = false;
            var offline = pipeline.BeginRequest(new ImageCacheRequest { Source = source }, null);

            Assert.Same(response, answered);
            Assert.False(response.Status);
            Assert.False(offline.Status);
            Assert.Equal(0, server.Requests);
        }
    }
}
