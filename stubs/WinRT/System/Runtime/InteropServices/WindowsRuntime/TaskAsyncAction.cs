// Stand-in for the Windows Runtime's Task-to-IAsyncAction adapter.
using System.Threading;
using System.Threading.Tasks;
using Windows.Foundation;

namespace System.Runtime.InteropServices.WindowsRuntime
{
    internal sealed class TaskAsyncAction : TaskAsyncInfo, IAsyncAction
    {
        private AsyncActionCompletedHandler completed;

        public TaskAsyncAction(Func<CancellationToken, Task> start)
        {
            this.Task = TaskStart.Run(() => start(this.Token));
        }

        public AsyncActionCompletedHandler Completed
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
