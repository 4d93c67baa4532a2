// Stand-in for Windows.Networking.BackgroundTransfer.ResponseInformation (Windows Runtime).
using System;
using System.Collections.Generic;

namespace Windows.Networking.BackgroundTransfer
{
    public sealed class ResponseInformation
    {
        internal ResponseInformation(uint statusCode, Uri actualUri, IReadOnlyDictionary<string, string> headers)
        {
            this.StatusCode = statusCode;
            this.ActualUri = actualUri;
            this.Headers = headers;
        }

        public uint StatusCode { get; private set; }

        public Uri ActualUri { get; private set; }

        public IReadOnlyDictionary<string, string> Headers { get; private set; }

        public bool IsResumable
        {
            get { return false; }
        }
    }
}
