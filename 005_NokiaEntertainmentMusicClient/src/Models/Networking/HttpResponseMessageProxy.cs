/*
 * Adapts an HttpResponseMessage to IHttpResponseMessage, forwarding the status code, success flag
 * and content directly to the wrapped response.
 */
using System;
using System.Net;
using System.Net.Http;

namespace Nokia.Entertainment.Music.Client.Models.Networking
{
    internal sealed class HttpResponseMessageProxy : IHttpResponseMessage, IDisposable
    {
        private readonly HttpResponseMessage _response;

        public HttpResponseMessageProxy(HttpResponseMessage response)
        {
            // Rejects null here so every member can read _response without its own check.
            if (response == null)
            {
                throw new ArgumentNullException("response");
            }

            _response = response;
        }

        public HttpStatusCode StatusCode
        {
            get
            {
                return _response.StatusCode;
            }
        }

        public bool IsSuccessStatusCode
        {
            get
            {
                return _response.IsSuccessStatusCode;
            }
        }

        /// <summary>
        /// Returns the wrapped response's own content object, so it stays usable only until Dispose
        /// runs.
        /// </summary>
        public HttpContent Content
        {
            get
            {
                return _response.Content;
            }
        }

        /// <summary>
        /// Disposes the wrapped HttpResponseMessage, which also releases its content.
        /// </summary>
        public void Dispose()
        {
            _response.Dispose();
        }
    }
}
