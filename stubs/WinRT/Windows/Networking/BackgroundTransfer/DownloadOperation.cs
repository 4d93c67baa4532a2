// Stand-in for Windows.Networking.BackgroundTransfer.DownloadOperation (Windows Runtime): fetches the
// URI with HttpClient into the result file, reporting progress. As in the Windows Runtime, an HTTP
// error status fails the operation (HRESULT 0x8019xxxx with the status in the low bits); content is
// saved as sent (no automatic decompression).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Runtime.InteropServices.WindowsRuntime;
using Windows.Foundation;
using Windows.Storage;
using Windows.Storage.Streams;

namespace Windows.Networking.BackgroundTransfer
{
    public sealed class DownloadOperation
    {
        private static readonly HttpClient Http = new HttpClient(new HttpClientHandler { AutomaticDecompression = DecompressionMethods.None });
        private readonly Dictionary<string, string> headers;
        private ResponseInformation response;

        internal DownloadOperation(Uri uri, IStorageFile resultFile, Dictionary<string, string> headers, BackgroundTransferGroup group)
        {
            this.RequestedUri = uri;
            this.ResultFile = resultFile;
            this.headers = headers;
            this.TransferGroup = group;
            this.Guid = Guid.NewGuid();
        }

        public Guid Guid { get; private set; }

        public Uri RequestedUri { get; private set; }

        public IStorageFile ResultFile { get; private set; }

        public BackgroundTransferGroup TransferGroup { get; private set; }

        public BackgroundTransferPriority Priority { get; set; }

        public BackgroundTransferCostPolicy CostPolicy { get; set; }

        public BackgroundDownloadProgress Progress { get; private set; }

        public IAsyncOperationWithProgress<DownloadOperation, DownloadOperation> StartAsync()
        {
            return AsyncInfo.Run<DownloadOperation, DownloadOperation>(async (token, progress) =>
            {
                this.Progress = new BackgroundDownloadProgress { Status = BackgroundTransferStatus.Running };
                try
                {
                    using (var request = new HttpRequestMessage(HttpMethod.Get, this.RequestedUri))
                    {
                        foreach (var header in this.headers)
                        {
                            if (!request.Headers.TryAddWithoutValidation(header.Key, header.Value))
                            {
                                throw new ArgumentException("Header not allowed: " + header.Key);
                            }
                        }

                        using (var reply = await Http.SendAsync(request, HttpCompletionOption.ResponseHeadersRead, token))
                        {
                            var all = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                            foreach (var header in reply.Headers.Concat(reply.Content.Headers))
                            {
                                all[header.Key] = string.Join(", ", header.Value);
                            }

                            var actual = reply.RequestMessage != null && reply.RequestMessage.RequestUri != null ? reply.RequestMessage.RequestUri : this.RequestedUri;
                            this.response = new ResponseInformation((uint)reply.StatusCode, actual, all);
                            if (!reply.IsSuccessStatusCode)
                            {
                                throw new Exception("The server answered HTTP " + (int)reply.StatusCode + " " + reply.ReasonPhrase + ".") { HResult = unchecked((int)0x80190000) | (int)reply.StatusCode };
                            }

                            ulong total = (ulong)(reply.Content.Headers.ContentLength ?? 0);
                            using (var body = await reply.Content.ReadAsStreamAsync(token))
                            using (var file = new FileStream(this.ResultFile.Path, FileMode.Create, FileAccess.Write, FileShare.ReadWrite | FileShare.Delete))
                            {
                                var chunk = new byte[65536];
                                ulong received = 0;
                                int read;
                                while ((read = await body.ReadAsync(chunk, 0, chunk.Length, token)) > 0)
                                {
                                    await file.WriteAsync(chunk, 0, read, token);
                                    received += (ulong)read;
                                    this.Progress = new BackgroundDownloadProgress { BytesReceived = received, TotalBytesToReceive = total, Status = BackgroundTransferStatus.Running };
                                    progress.Report(this);
                                }
                            }
                        }
                    }

                    var done = this.Progress;
                    done.Status = BackgroundTransferStatus.Completed;
                    this.Progress = done;
                    progress.Report(this);
                    return this;
                }
                catch (OperationCanceledException)
                {
                    var canceled = this.Progress;
                    canceled.Status = BackgroundTransferStatus.Canceled;
                    this.Progress = canceled;
                    throw;
                }
                catch (Exception)
                {
                    var failed = this.Progress;
                    failed.Status = BackgroundTransferStatus.Error;
                    this.Progress = failed;
                    throw;
                }
            });
        }

        public ResponseInformation GetResponseInformation()
        {
            return this.response;
        }

        public IInputStream GetResultStreamAt(ulong position)
        {
            var stream = new FileStream(this.ResultFile.Path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete);
            stream.Position = (long)position;
            return new NetStreamAdapter(stream, true);
        }
    }
}
