/*
 * Carries one HTTP result from HttpManager to ResponseComplete subscribers: the body text or
 * base64, any error, the parsed server Date and a cache expiry, all set once in the constructor.
 */
namespace Nokia.Noa.Sdk.Communication
{
    using System;

    internal class HttpResponseCompleteEventArgs : EventArgs
    {
        /// <summary>
        /// A default DateTime for serverTime or expiry means no value.
        /// </summary>
        public HttpResponseCompleteEventArgs(IAsyncResult ar, string response, Exception error, DateTime serverTime, DateTime expiry = new DateTime())
        {
            this.AsyncResult = ar;
            this.Response = response;
            this.Error = error;
            this.ServerTimestamp = serverTime;
            this.DataExpiry = expiry;
        }

        internal string Response { get; private set; }

        internal IAsyncResult AsyncResult { get; private set; }

        internal Exception Error { get; private set; }

        internal DateTime ServerTimestamp { get; private set; }

        internal DateTime DataExpiry { get; private set; }
    }
}
