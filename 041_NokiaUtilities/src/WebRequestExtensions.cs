namespace Nokia.Utilities
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Net;
    using System.Threading;
    using System.Threading.Tasks;

    /// <summary>
    /// Helper methods related to <see cref="WebRequest"/> objects.
    /// </summary>
    public static class WebRequestExtensions
    {
        /// <summary>
        /// Returns a task with result being the WebResponse instance from the specified WebRequest.
        /// </summary>
        /// <param name="request">WebRequest instance that this extension method belongs to</param>
        /// <returns>Task instance</returns>
        public static Task<WebResponse> GetResponseAsync(this WebRequest request)
        {
            return GetResponseAsync(request, CancellationToken.None);
        }

        /// <summary>
        /// Returns a task with result being the WebResponse instance from the specified WebRequest.
        /// </summary>
        /// <param name="request">WebRequest instance that this extension method belongs to</param>
        /// <param name="cancellationToken">CancellationToken instance that can be used to abort the request</param>
        /// <returns>Task instance</returns>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "We can't let this kill the app")]
        public static Task<WebResponse> GetResponseAsync(this WebRequest request, CancellationToken cancellationToken)
        {
            // The task is completed through the TrySet methods, so a second completion attempt is
            // ignored rather than throwing.
            TaskCompletionSource<WebResponse> tcs = new TaskCompletionSource<WebResponse>();
            RegisteredWaitHandle cancellationRegisteredWaitHandle = null;
            IAsyncResult webAsyncResult = request.BeginGetResponse(result =>
            {
                try
                {
                    // Unregistering stops a later cancellation from aborting a finished request.
                    // The handle is null when no registration was made.
                    if (cancellationRegisteredWaitHandle != null)
                    {
                        cancellationRegisteredWaitHandle.Unregister(null);
                    }

                    tcs.TrySetResult(request.EndGetResponse(result));
                }
                catch (WebException e)
                {
                    // An aborted request ends in a WebException. If the token was cancelled, the
                    // task is marked cancelled instead of faulted.
                    if (cancellationToken.IsCancellationRequested)
                    {
                        tcs.TrySetCanceled();
                    }
                    else
                    {
                        tcs.TrySetException(e);
                    }
                }
                catch (Exception ex)
                {
                    tcs.TrySetException(ex);
                }
            }, null);

            // Registration is skipped when the request already finished or the token can never be
            // cancelled, such as CancellationToken.None.
            if (!webAsyncResult.IsCompleted && cancellationToken.CanBeCanceled)
            {
                WaitOrTimerCallback callback = (state, timedOut) =>
                {
                    if (cancellationToken.IsCancellationRequested)
                    {
                        // Abort makes EndGetResponse throw, and the callback above turns that into
                        // a cancelled task.
                        request.Abort();
                    }
                };

                // With no timeout and executeOnlyOnce set, the callback fires at most once, when
                // the token is signalled.
                cancellationRegisteredWaitHandle = ThreadPool.RegisterWaitForSingleObject(
                    cancellationToken.WaitHandle,
                    callback,
                    null,
                    -1,      // Infinite timeout
                    true);
            }

            return tcs.Task;
        }
    }
}
