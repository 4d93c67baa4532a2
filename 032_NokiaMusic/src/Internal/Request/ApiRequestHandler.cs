using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Security.Authentication;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Nokia.Music.Commands;

namespace Nokia.Music.Internal.Request
{
    /// <summary>
    /// Sends commands over HTTP and turns what comes back (or fails to) into a Response: the
    /// status code, content type and parsed body, or the error with the body the service sent.
    /// </summary>
    public class ApiRequestHandler : IApiRequestHandler
    {
        private static readonly HttpClient SharedClient = new HttpClient(
            new HttpClientHandler { AutomaticDecompression = DecompressionMethods.GZip | DecompressionMethods.Deflate })
        {
            Timeout = Timeout.InfiniteTimeSpan
        };

        private readonly IApiUriBuilder _uriBuilder;
        private readonly string _userAgent;
        private readonly IHttpClientRequestProxy _requestProxy;
        private TimeSpan _serverTimeOffset = TimeSpan.Zero;

        public ApiRequestHandler(IApiUriBuilder uriBuilder, string userAgent = null, IHttpClientRequestProxy requestProxy = null)
        {
            if (uriBuilder == null)
            {
                throw new ArgumentNullException("uriBuilder");
            }

            this._uriBuilder = uriBuilder;
            this._userAgent = userAgent;
            this._requestProxy = requestProxy ?? new HttpClientRequestProxy();
        }

        public IApiUriBuilder UriBuilder
        {
            get { return this._uriBuilder; }
        }

        /// <summary>
        /// This machine's clock corrected by the offset of the service's last Date header.
        /// </summary>
        public DateTime ServerTimeUtc
        {
            get { return DateTime.UtcNow + this._serverTimeOffset; }
        }

        public async Task<Response<T>> SendRequestAsync<T>(
            MusicClientCommand command,
            IMusicClientSettings settings,
            List<KeyValuePair<string, string>> queryParams,
            Func<string, T> rawDataHandler,
            Dictionary<string, string> requestHeaders,
            CancellationToken? cancellationToken)
        {
            var uri = this._uriBuilder.BuildUri(command, settings, queryParams);
            DebugLogger.Instance.WriteVerboseInfo("{0} {1}", command.HttpMethod, uri);

            var callerToken = cancellationToken ?? CancellationToken.None;
            using (var timeout = new CancellationTokenSource(MusicClient.RequestTimeout))
            using (var linked = CancellationTokenSource.CreateLinkedTokenSource(callerToken, timeout.Token))
            using (var request = this.CreateRequest(command, uri, requestHeaders))
            {
                HttpStatusCode? statusCode = null;
                string body = null;
                try
                {
                    using (var response = await this._requestProxy.SendRequestAsync(SharedClient, request, linked.Token).ConfigureAwait(false))
                    {
                        statusCode = response.StatusCode;
                        var foundServiceHeader = response.Headers.Contains(MusicClientCommand.ServiceHeaderName);
                        var serverTime = this.DeriveServerTime(response);
                        var contentType = response.Content != null && response.Content.Headers.ContentType != null
                            ? response.Content.Headers.ContentType.ToString()
                            : null;
                        body = response.Content == null ? null : await response.Content.ReadAsStringAsync().ConfigureAwait(false);

                        if (command.ExpectsGarvaToHeader && response.IsSuccessStatusCode && !foundServiceHeader)
                        {
                            // Something other than the service answered (a sign-in portal of the network).
                            return new Response<T>(statusCode, new NetworkLimitedException("The answer did not come from the music service"), body, command.RequestId, serverTime) { FoundGarvaToHeader = false };
                        }

                        if (!response.IsSuccessStatusCode)
                        {
                            // The command decides what an error status means; the body is kept for it and for logs.
                            var errorData = TryConvert(rawDataHandler, body);
                            return new Response<T>(statusCode, contentType, errorData, command.RequestId) { ErrorResponseBody = body, ServerUtcTime = serverTime, FoundGarvaToHeader = foundServiceHeader };
                        }

                        var data = rawDataHandler(body);
                        return new Response<T>(statusCode, contentType, data, command.RequestId) { ServerUtcTime = serverTime, FoundGarvaToHeader = foundServiceHeader };
                    }
                }
                catch (OperationCanceledException ex)
                {
                    if (callerToken.IsCancellationRequested)
                    {
                        return new Response<T>(statusCode, new ApiCallCancelledException("The music service call was cancelled", ex), body, command.RequestId);
                    }

                    return new Response<T>(statusCode, new ApiCallFailedException("The music service did not answer in time", new TimeoutException(ex.Message, ex), statusCode), body, command.RequestId);
                }
                catch (HttpRequestException ex)
                {
                    return new Response<T>(statusCode, MapSendFailure(ex), body, command.RequestId);
                }
                catch (Exception ex)
                {
                    DebugLogger.Instance.WriteException(ex, new KeyValuePair<string, string>("uri", uri.ToString()));
                    return new Response<T>(statusCode, new ApiCallFailedException("The music service answer could not be read", ex, statusCode), body, command.RequestId);
                }
            }
        }

        private HttpRequestMessage CreateRequest(MusicClientCommand command, Uri uri, Dictionary<string, string> requestHeaders)
        {
            var request = new HttpRequestMessage(command.HttpMethod, uri);
            if (!string.IsNullOrEmpty(this._userAgent))
            {
                request.Headers.TryAddWithoutValidation("User-Agent", this._userAgent);
            }

            if (!string.IsNullOrEmpty(command.ContentType))
            {
                request.Headers.TryAddWithoutValidation("Accept", command.ContentType);
            }

            request.Headers.TryAddWithoutValidation("X-Request-Id", command.RequestId.ToString());

            if (requestHeaders != null)
            {
                foreach (var header in requestHeaders)
                {
                    request.Headers.TryAddWithoutValidation(header.Key, header.Value);
                }
            }

            var body = command.BuildRequestBody();
            if (body != null)
            {
                var bytes = Encoding.UTF8.GetBytes(body);
                if (command.GzipRequestBody)
                {
                    using (var compressed = new MemoryStream())
                    {
                        using (var gzip = new GZipStream(compressed, CompressionMode.Compress))
                        {
                            gzip.Write(bytes, 0, bytes.Length);
                        }

                        bytes = compressed.ToArray();
                    }
                }

                var content = new ByteArrayContent(bytes);
                content.Headers.ContentType = MediaTypeHeaderValue.Parse(command.ContentType ?? MusicClientCommand.ContentTypeJson);
                if (command.GzipRequestBody)
                {
                    content.Headers.ContentEncoding.Add("gzip");
                }

                request.Content = content;
            }

            return request;
        }

        private DateTime? DeriveServerTime(HttpResponseMessage response)
        {
            var date = response.Headers.Date;
            if (!date.HasValue)
            {
                return null;
            }

            var serverTime = date.Value.UtcDateTime;
            this._serverTimeOffset = serverTime - DateTime.UtcNow;
            return serverTime;
        }

        private static T TryConvert<T>(Func<string, T> rawDataHandler, string body)
        {
            try
            {
                return rawDataHandler(body);
            }
            catch (Exception)
            {
                return default(T);
            }
        }

        private static ApiCallFailedException MapSendFailure(HttpRequestException ex)
        {
            switch (ex.HttpRequestError)
            {
                case HttpRequestError.NameResolutionError:
                    return new NetworkUnavailableException("The music service host could not be resolved", ex);
                case HttpRequestError.SecureConnectionError:
                    return new SendFailureException("The secure channel to the music service failed", ex);
                default:
                    if (ex.InnerException is AuthenticationException)
                    {
                        return new SendFailureException("The secure channel to the music service failed", ex);
                    }

                    return new SendFailureException("The request could not be sent to the music service", ex);
            }
        }
    }
}
