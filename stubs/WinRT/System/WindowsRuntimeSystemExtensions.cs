// Stand-in for System.WindowsRuntimeSystemExtensions (the .NET for Windows Runtime helpers that make
// IAsyncAction/IAsyncOperation awaitable and convert them to and from tasks).
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices.WindowsRuntime;
using System.Threading;
using System.Threading.Tasks;
using Windows.Foundation;

namespace System
{
    public static class WindowsRuntimeSystemExtensions
    {
        public static Task AsTask(this IAsyncAction source)
        {
            return AsTask(source, CancellationToken.None);
        }

        public static Task AsTask(this IAsyncAction source, CancellationToken cancellationToken)
        {
            if (source == null)
            {
                throw new ArgumentNullException("source");
            }

            var adapter = source as TaskAsyncInfo;
            if (adapter != null)
            {
                return WithCancellation(adapter, adapter.Task, cancellationToken);
            }

            var done = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);
            source.Completed = (info, status) => Finish(done, status, info, () => { info.GetResults(); return true; });
            Register(source, cancellationToken);
            return done.Task;
        }

        public static Task<TResult> AsTask<TResult>(this IAsyncOperation<TResult> source)
        {
            return AsTask(source, CancellationToken.None);
        }

        public static Task<TResult> AsTask<TResult>(this IAsyncOperation<TResult> source, CancellationToken cancellationToken)
        {
            if (source == null)
            {
                throw new ArgumentNullException("source");
            }

            var adapter = source as TaskAsyncOperation<TResult>;
            if (adapter != null)
            {
                return WithCancellation(adapter, adapter.Task, cancellationToken);
            }

            var done = new TaskCompletionSource<TResult>(TaskCreationOptions.RunContinuationsAsynchronously);
            source.Completed = (info, status) => Finish(done, status, info, info.GetResults);
            Register(source, cancellationToken);
            return done.Task;
        }

        public static Task AsTask<TProgress>(this IAsyncActionWithProgress<TProgress> source)
        {
            return AsTask(source, CancellationToken.None, null);
        }

        public static Task AsTask<TProgress>(this IAsyncActionWithProgress<TProgress> source, CancellationToken cancellationToken)
        {
            return AsTask(source, cancellationToken, null);
        }

        public static Task AsTask<TProgress>(this IAsyncActionWithProgress<TProgress> source, IProgress<TProgress> progress)
        {
            return AsTask(source, CancellationToken.None, progress);
        }

        public static Task AsTask<TProgress>(this IAsyncActionWithProgress<TProgress> source, CancellationToken cancellationToken, IProgress<TProgress> progress)
        {
            if (source == null)
            {
                throw new ArgumentNullException("source");
            }

            if (progress != null)
            {
                source.Progress = (info, value) => progress.Report(value);
            }

            var adapter = source as TaskAsyncInfo;
            if (adapter != null)
            {
                return WithCancellation(adapter, adapter.Task, cancellationToken);
            }

            var done = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);
            source.Completed = (info, status) => Finish(done, status, info, () => { info.GetResults(); return true; });
            Register(source, cancellationToken);
            return done.Task;
        }

        public static Task<TResult> AsTask<TResult, TProgress>(this IAsyncOperationWithProgress<TResult, TProgress> source)
        {
            return AsTask(source, CancellationToken.None, null);
        }

        public static Task<TResult> AsTask<TResult, TProgress>(this IAsyncOperationWithProgress<TResult, TProgress> source, CancellationToken cancellationToken)
        {
            return AsTask(source, cancellationToken, null);
        }

        public static Task<TResult> AsTask<TResult, TProgress>(this IAsyncOperationWithProgress<TResult, TProgress> source, IProgress<TProgress> progress)
        {
            return AsTask(source, CancellationToken.None, progress);
        }

        public static Task<TResult> AsTask<TResult, TProgress>(this IAsyncOperationWithProgress<TResult, TProgress> source, CancellationToken cancellationToken, IProgress<TProgress> progress)
        {
            if (source == null)
            {
                throw new ArgumentNullException("source");
            }

            if (progress != null)
            {
                source.Progress = (info, value) => progress.Report(value);
            }

            var adapter = source as TaskAsyncOperationWithProgress<TResult, TProgress>;
            if (adapter != null)
            {
                return WithCancellation(adapter, adapter.Task, cancellationToken);
            }

            var done = new TaskCompletionSource<TResult>(TaskCreationOptions.RunContinuationsAsynchronously);
            source.Completed = (info, status) => Finish(done, status, info, info.GetResults);
            Register(source, cancellationToken);
            return done.Task;
        }

        public static TaskAwaiter GetAwaiter(this IAsyncAction source)
        {
            return AsTask(source).GetAwaiter();
        }

        public static TaskAwaiter<TResult> GetAwaiter<TResult>(this IAsyncOperation<TResult> source)
        {
            return AsTask(source).GetAwaiter();
        }

        public static TaskAwaiter GetAwaiter<TProgress>(this IAsyncActionWithProgress<TProgress> source)
        {
            return AsTask(source).GetAwaiter();
        }

        public static TaskAwaiter<TResult> GetAwaiter<TResult, TProgress>(this IAsyncOperationWithProgress<TResult, TProgress> source)
        {
            return AsTask(source).GetAwaiter();
        }

        public static IAsyncAction AsAsyncAction(this Task source)
        {
            if (source == null)
            {
                throw new ArgumentNullException("source");
            }

            return new TaskAsyncAction(token => source);
        }

        public static IAsyncOperation<TResult> AsAsyncOperation<TResult>(this Task<TResult> source)
        {
            if (source == null)
            {
                throw new ArgumentNullException("source");
            }

            return new TaskAsyncOperation<TResult>(token => source);
        }

        private static void Register(IAsyncInfo source, CancellationToken cancellationToken)
        {
            if (cancellationToken.CanBeCanceled)
            {
                cancellationToken.Register(source.Cancel);
            }
        }

        private static void Finish<T>(TaskCompletionSource<T> done, AsyncStatus status, IAsyncInfo info, Func<T> result)
        {
            switch (status)
            {
                case AsyncStatus.Completed:
                    try
                    {
                        done.TrySetResult(result());
                    }
                    catch (Exception ex)
                    {
                        done.TrySetException(ex);
                    }

                    break;
                case AsyncStatus.Canceled:
                    done.TrySetCanceled();
                    break;
                default:
                    done.TrySetException(info.ErrorCode ?? new InvalidOperationException("The asynchronous operation failed."));
                    break;
            }
        }

        private static Task WithCancellation(TaskAsyncInfo adapter, Task task, CancellationToken cancellationToken)
        {
            if (!cancellationToken.CanBeCanceled || task.IsCompleted)
            {
                return task;
            }

            cancellationToken.Register(adapter.Cancel);
            return task.ContinueWith(t =>
            {
                cancellationToken.ThrowIfCancellationRequested();
                t.GetAwaiter().GetResult();
            }, CancellationToken.None, TaskContinuationOptions.ExecuteSynchronously, TaskScheduler.Default);
        }

        private static Task<T> WithCancellation<T>(TaskAsyncInfo adapter, Task<T> task, CancellationToken cancellationToken)
        {
            if (!cancellationToken.CanBeCanceled || task.IsCompleted)
            {
                return task;
            }

            cancellationToken.Register(adapter.Cancel);
            return task.ContinueWith(t =>
            {
                cancellationToken.ThrowIfCancellationRequested();
                return t.GetAwaiter().GetResult();
            }, CancellationToken.None, TaskContinuationOptions.ExecuteSynchronously, TaskScheduler.Default);
        }
    }
}
