// Stand-in for the Windows Runtime's Task-to-IAsyncOperationWithProgress<TResult, TProgress> adapter.
using System.Threading;
using System.Threading.Tasks;
using Windows.Foundation;

namespace System.Runtime.InteropServices.WindowsRuntime
{
    internal sealed class TaskAsyncOperationWithProgress<TResult, TProgress> : TaskAsyncInfo, IAsyncOperationWithProgress<TResult, TProgress>
    {
        private AsyncOperationWithProgressCompletedHandler<TResult, TProgress> completed;

        public TaskAsyncOperationWithProgress(Func<CancellationToken, IProgress<TProgress>, Task<TResult>> start)
        {
            var reporter = new ProgressReporter<TProgress>(value =>
            {
                var handler = this.Progress;
                if (handler != null)
                {
                    handler(this, value);
                }
            });
            this.Task = TaskStart.Run(() => start(this.Token, reporter));
        }

        public new Task<TResult> Task
        {
            get { return (Task<TResult>)base.Task; }
            private set { base.Task = value; }
        }

        public AsyncOperationProgressHandler<TResult, TProgress> Progress { get; set; }

        public AsyncOperationWithProgressCompletedHandler<TResult, TProgress> Completed
        {
            get
            {
                return this.completed;
            }

            set
            {
                this.completed = value;
                this.WhenDone(status => value(this, status));
            }
        }

        public TResult GetResults()
        {
            this.ThrowIfNotDone();
            return this.Task.Result;
        }
    }
}
