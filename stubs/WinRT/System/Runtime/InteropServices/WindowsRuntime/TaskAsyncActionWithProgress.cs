// Stand-in for the Windows Runtime's Task-to-IAsyncActionWithProgress<TProgress> adapter.
using System.Threading;
using System.Threading.Tasks;
using Windows.Foundation;

namespace System.Runtime.InteropServices.WindowsRuntime
{
    internal sealed class TaskAsyncActionWithProgress<TProgress> : TaskAsyncInfo, IAsyncActionWithProgress<TProgress>
    {
        private AsyncActionWithProgressCompletedHandler<TProgress> completed;

        public TaskAsyncActionWithProgress(Func<CancellationToken, IProgress<TProgress>, Task> start)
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

        public AsyncActionProgressHandler<TProgress> Progress { get; set; }

        public AsyncActionWithProgressCompletedHandler<TProgress> Completed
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

        public void GetResults()
        {
            this.ThrowIfNotDone();
        }
    }
}
