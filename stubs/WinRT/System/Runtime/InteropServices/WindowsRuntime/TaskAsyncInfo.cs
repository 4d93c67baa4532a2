// Stand-in for the Windows Runtime's task-to-IAsyncInfo adapters (shared part): wraps a .NET Task.
using System.Threading;
using System.Threading.Tasks;
using Windows.Foundation;

namespace System.Runtime.InteropServices.WindowsRuntime
{
    internal abstract class TaskAsyncInfo : IAsyncInfo
    {
        private static int lastId;
        private readonly CancellationTokenSource cancellation = new CancellationTokenSource();
        private readonly uint id = (uint)Interlocked.Increment(ref lastId);

        protected TaskAsyncInfo()
        {
        }

        public Task Task { get; protected set; }

        protected CancellationToken Token
        {
            get { return this.cancellation.Token; }
        }

        public uint Id
        {
            get { return this.id; }
        }

        public AsyncStatus Status
        {
            get
            {
                switch (this.Task.Status)
                {
                    case TaskStatus.RanToCompletion:
                        return AsyncStatus.Completed;
                    case TaskStatus.Canceled:
                        return AsyncStatus.Canceled;
                    case TaskStatus.Faulted:
                        return AsyncStatus.Error;
                    default:
                        return AsyncStatus.Started;
                }
            }
        }

        public Exception ErrorCode
        {
            get { return this.Task.IsFaulted ? this.Task.Exception.GetBaseException() : null; }
        }

        public void Cancel()
        {
            try
            {
                this.cancellation.Cancel();
            }
            catch (ObjectDisposedException)
            {
            }
        }

        public void Close()
        {
        }

        /// <summary>Calls the handler once the task has ended (at once when it already has).</summary>
        protected void WhenDone(Action<AsyncStatus> handler)
        {
            if (handler == null)
            {
                return;
            }

            this.Task.ContinueWith(t => handler(this.Status), CancellationToken.None, TaskContinuationOptions.ExecuteSynchronously, TaskScheduler.Default);
        }

        protected void ThrowIfNotDone()
        {
            if (!this.Task.IsCompleted)
            {
                throw new InvalidOperationException("The asynchronous operation has not completed.");
            }

            this.Task.GetAwaiter().GetResult();
        }

        /// <summary>Reports progress to the handler the caller set, if any.</summary>
        protected sealed class ProgressReporter<TProgress> : IProgress<TProgress>
        {
            private readonly Action<TProgress> report;

            public ProgressReporter(Action<TProgress> report)
            {
                this.report = report;
            }

            public void Report(TProgress value)
            {
                this.report(value);
            }
        }
    }
}
