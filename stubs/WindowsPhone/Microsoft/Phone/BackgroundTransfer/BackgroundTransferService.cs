// Stand-in for Windows Phone's Microsoft.Phone.BackgroundTransfer.BackgroundTransferService: a queue of at most 25
// requests per app, each downloaded at once over HTTP into the isolated store (the stand-in phone is on WiFi and
// external power, so no request waits). As on the phone, downloads go under /shared/transfers and a request for a
// source and location already queued is refused.
namespace Microsoft.Phone.BackgroundTransfer
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.IO.IsolatedStorage;
    using System.Linq;
    using System.Net.Http;
    using System.Threading.Tasks;

    public static class BackgroundTransferService
    {
        public const int MaxRequests = 25;

        private static readonly List<BackgroundTransferRequest> Queue = new List<BackgroundTransferRequest>();
        private static readonly HttpClient Client = new HttpClient();

        public static IEnumerable<BackgroundTransferRequest> Requests
        {
            get
            {
                lock (Queue) return Queue.ToList();
            }
        }

        public static BackgroundTransferRequest Find(string requestId)
        {
            lock (Queue) return Queue.FirstOrDefault(r => r.RequestId == requestId);
        }

        public static void Add(BackgroundTransferRequest request)
        {
            if (request == null) throw new ArgumentNullException(nameof(request));
            var location = request.DownloadLocation.OriginalString.TrimStart('/');
            if (!location.StartsWith("shared/transfers/", StringComparison.OrdinalIgnoreCase))
            {
                throw new ArgumentException("Downloads must go to /shared/transfers.", nameof(request));
            }

            lock (Queue)
            {
                if (Queue.Contains(request)) throw new InvalidOperationException("The request is already queued.");
                if (Queue.Any(r => r.RequestUri == request.RequestUri && r.DownloadLocation.OriginalString == request.DownloadLocation.OriginalString))
                {
                    throw new InvalidOperationException("A request with the same source and download location is already queued.");
                }

                if (Queue.Count >= MaxRequests) throw new InvalidOperationException("The background transfer queue is full.");
                Queue.Add(request);
            }

            StandIn.WindowsPhone.PhoneHost.WriteEvent("transfer", "queued " + request.RequestUri);
            Task.Run(() => RunAsync(request, location));
        }

        public static void Remove(BackgroundTransferRequest request)
        {
            if (request == null) throw new ArgumentNullException(nameof(request));
            lock (Queue)
            {
                if (!Queue.Remove(request)) throw new InvalidOperationException("The request is not queued.");
            }
        }

        private static async Task RunAsync(BackgroundTransferRequest request, string location)
        {
            try
            {
                request.SetStatus(TransferStatus.Transferring);
                using (var response = await Client.GetAsync(request.RequestUri, HttpCompletionOption.ResponseHeadersRead))
                {
                    if (!response.IsSuccessStatusCode)
                    {
                        Finish(request, (int)response.StatusCode, new InvalidOperationException("The server answered " + (int)response.StatusCode + "."));
                        return;
                    }

                    var total = response.Content.Headers.ContentLength ?? -1;
                    using (var store = IsolatedStorageFile.GetUserStoreForApplication())
                    {
                        var folder = Path.GetDirectoryName(location);
                        if (!string.IsNullOrEmpty(folder)) store.CreateDirectory(folder);
                        using (var input = await response.Content.ReadAsStreamAsync())
                        using (var output = store.OpenFile(location, FileMode.Create, FileAccess.Write))
                        {
                            var buffer = new byte[64 * 1024];
                            long received = 0;
                            int read;
                            while ((read = await input.ReadAsync(buffer, 0, buffer.Length)) > 0)
                            {
                                if (Find(request.RequestId) == null) return;
                                await output.WriteAsync(buffer, 0, read);
                                received += read;
                                request.SetProgress(received, total);
                            }
                        }
                    }

                    Finish(request, (int)response.StatusCode, null);
                }
            }
            catch (Exception e)
            {
                Finish(request, 0, e);
            }
        }

        private static void Finish(BackgroundTransferRequest request, int statusCode, Exception error)
        {
            StandIn.WindowsPhone.PhoneHost.WriteEvent("transfer", (error == null ? "completed " : "failed ") + request.RequestUri);
            request.SetStatus(TransferStatus.Completed, statusCode, error);
        }
    }
}
