using System;
using System.Net;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;

namespace Nokia.Music.Commands
{
    /// <summary>
    /// A command whose answer becomes a TResult.
    /// </summary>
    public abstract class MusicClientCommand<TResult> : MusicClientCommand where TResult : Response
    {
        /// <summary>
        /// Sends the request through RequestHandler and turns the answer into the result.
        /// </summary>
        internal abstract Task<TResult> ExecuteAsync(CancellationToken? cancellationToken);

        /// <summary>
        /// The failed TResult for an answer this command could not use.
        /// </summary>
        internal TResult ItemErrorResponseHandler(Response rawResponse)
        {
            return this.CreateErrorResult(rawResponse);
        }

        /// <summary>
        /// The failed TResult of a list command.
        /// </summary>
        internal TResult ListItemErrorResponseHandler(Response rawResponse)
        {
            return this.CreateErrorResult(rawResponse);
        }

        private TResult CreateErrorResult(Response rawResponse)
        {
            var error = ExceptionFromResponse(rawResponse);
            var body = rawResponse.ErrorResponseBody;
            var ctor = typeof(TResult).GetConstructor(
                BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic,
                null,
                new[] { typeof(HttpStatusCode?), typeof(Exception), typeof(string), typeof(Guid?), typeof(DateTime?) },
                null);
            if (ctor == null)
            {
                throw new InvalidOperationException(typeof(TResult).Name + " cannot carry an error");
            }

            return CopyHeaderFlag(rawResponse, (TResult)ctor.Invoke(new object[] { rawResponse.StatusCode, error, body, (Guid?)this.RequestId, rawResponse.ServerUtcTime }));
        }
    }
}
