// Stand-in for Windows.Networking.BackgroundTransfer.BackgroundDownloader (Windows Runtime): downloads
// run in this process over HttpClient (no separate transfer service).
using System;
using System.Collections.Generic;
using Windows.Storage;

namespace Windows.Networking.BackgroundTransfer
{
    public sealed class BackgroundDownloader
    {
        private readonly Dictionary<string, string> headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        public BackgroundTransferGroup TransferGroup { get; set; }

        public void SetRequestHeader(string headerName, string headerValue)
        {
            this.headers[headerName] = headerValue;
        }

        public DownloadOperation CreateDownload(Uri uri, IStorageFile resultFile)
        {
            if (uri == null)
            {
                throw new ArgumentNullException("uri");
            }

            if (resultFile == null)
            {
                throw new ArgumentNullException("resultFile");
            }

            return new DownloadOperation(uri, resultFile, new Dictionary<string, string>(this.headers, StringComparer.OrdinalIgnoreCase), this.TransferGroup);
        }
    }
}
