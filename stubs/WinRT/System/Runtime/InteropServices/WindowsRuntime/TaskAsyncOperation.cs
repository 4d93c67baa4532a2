// Stand-in for the Windows Runtime's Task-to-IAsyncOperation<TResult> adapter.
using System.Threading;
using System.Threading.Tasks;
using Windows.Foundation;

namespace System.Runtime.InteropServices.WindowsRuntime
{
    internal sealed class TaskAsyncOperation<TResult> : TaskAsyncInfo, IAsyncOperation<TResult>
    {
        private AsyncOperationCompletedHandler<TResult> completed;

        public TaskAsyncOperation(Func<CancellationToken, Task<TResult>> start)
        {
            this.Task = TaskStart.Run(() => start(this.Token));
        }

        public new Task<TResult> Task
        {
            get { return (Task<TResult>)base.Task; }
            private set { base.Task = value; }
        }

        public AsyncOperationCompletedHandler<TResult> Completed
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
