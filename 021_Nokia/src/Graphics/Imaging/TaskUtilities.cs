/*
 * Runs delegates on the UI dispatcher thread, defaulting to the main view's CoreWindow dispatcher.
 * The synchronous overloads block the caller until the delegate has run and rethrow any exception
 * it threw. The asynchronous one waits for the Task the delegate returns and passes on its
 * completion, cancellation or failure.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Threading.Tasks;
using Windows.ApplicationModel.Core;
using Windows.UI.Core;

namespace Nokia.Graphics.Imaging
{
    /// <summary>
    /// Utility method for task handling.
    /// </summary>
    internal static class TaskUtilities
    {
        public static void RunOnDispatcherThreadSync(
            Action func,
            CancellationToken cancellationToken = default(CancellationToken),
            CoreDispatcher dispatcher = null)
        {
            // Wraps the action as a Func<bool> so that both overloads share one path; the true
            // result is discarded.
            RunOnDispatcherThreadSync(
                () =>
                {
                    func();
                    return true;
                }, 
                cancellationToken, 
                dispatcher);
        }

        public static T RunOnDispatcherThreadSync<T>(
            Func<T> func,
            CancellationToken cancellationToken = default(CancellationToken), 
            CoreDispatcher dispatcher = null)
        {
            if (dispatcher == null)
            {
                dispatcher = CoreApplication.MainView.CoreWindow.Dispatcher;
            }

            // When already on the dispatcher thread, blocking on RunAsync would wait on the very
            // thread that must run the work, so the delegate is called directly.
            if (dispatcher.HasThreadAccess)
            {
                // If dispatcher and there is no requirement for custom wait for a task then
                // return directly.
                return func(); 
            }
            else
            {
                var lastException = (ExceptionDispatchInfo)null;
                var result = default(T);
                // Wait blocks this thread until the dispatcher has run the lambda, so result and
                // lastException are set before they are read below.
                dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
                {
                    try
                    {
                        result = func();
                    }
                    catch (Exception e)
                    {
                        // The exception is captured instead of escaping the dispatcher callback,
                        // then rethrown on the caller's thread with its original stack trace.
                        lastException = ExceptionDispatchInfo.Capture(e); 
                    }
                }).AsTask().Wait();

                if (lastException != null)
                {
                    lastException.Throw();
                }

                return result;
            }
        }

        public static async Task RunOnDispatcherThreadAsync(Func<Task> action, CancellationToken cancellationToken = default(CancellationToken))
        {
            Task actionTask = null;
            var tcs = new TaskCompletionSource<bool>();

            // The callback only starts action and wires up tcs; the Task that action returns
            // finishes later through the continuations.
            var dispatchTask = CoreApplication.MainView.CoreWindow.Dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
            {
                // Exactly one of the three continuations runs, matching how actionTask ended, so tcs is
                // set once.
                actionTask = action();

                // Wrap actionTask.
                actionTask.ContinueWith((_) =>
                {
                    tcs.TrySetResult(true);
                }, TaskContinuationOptions.NotOnFaulted | TaskContinuationOptions.NotOnCanceled);

                actionTask.ContinueWith(task =>
                {
                    tcs.TrySetCanceled();
                }, TaskContinuationOptions.NotOnRanToCompletion | TaskContinuationOptions.NotOnFaulted);

                actionTask.ContinueWith((task) =>
                {
                    tcs.TrySetException(task.Exception);
                }, TaskContinuationOptions.NotOnRanToCompletion | TaskContinuationOptions.NotOnCanceled);

            }).AsTask(cancellationToken);

            // The dispatch completing means the callback has run, but actionTask may still be
            // running, and tcs tracks that.
            await dispatchTask.ConfigureAwait(false);

            try
            {
                // On failure tcs holds the AggregateException from actionTask, which await
                // rethrows unchanged, so the catch unwraps it.
                await tcs.Task.ConfigureAwait(false);
            }
            catch(AggregateException ex)
            {
                // Surface actual inner exception, instead of wrapping AggregateException.
                throw ex.InnerException;
            }
        }
    }
}
