/*
 * Implements IDispatcher without a separate UI thread. The UI methods run the action at once on
 * the calling thread, and the background methods hand work to the thread pool through Task.Run.
 * ToUi with a task function and Wrap block until the task finishes. The ToUiLazy variants with a
 * task function call it but do not wait for the task it returns.
 */
using System.Threading.Tasks;

namespace Nokia.Music.Features
{
    public sealed class SimpleDispatcher : IDispatcher
    {
        public void ToBackground(Task task)
        {
            if (!task.IsCompleted)
            {
                // The task is already created, so Task.Run only returns a proxy for it, and that
                // proxy is not kept.
                Task.Run(() => task);
            }
        }

        public void ToBackground(System.Func<Task> taskFunc)
        {
            Task.Run(taskFunc);
        }

        public void ToUi(System.Action action)
        {
            action();
        }

        public Task ToUiAsync(System.Action action)
        {
            action();
            return Task.FromResult(0);
        }

        public void ToUi(System.Func<Task> taskFunc)
        {
            Task task = taskFunc();

            if (!task.IsCompleted)
            {
                // Wait blocks the caller until the task ends and rethrows a failure wrapped in
                // AggregateException.
                task.Wait();
            }
        }

        public void ToUiLazy(System.Action action)
        {
            action();
        }

        public Task ToUiLazyAsync(System.Action action)
        {
            action();

            return TaskUtility.NoOperation();
        }

        public void ToUiLazy(System.Func<Task> action)
        {
            action();
        }

        public Task ToUiLazyAsync(System.Func<Task> action)
        {
            // The task returned by the function is discarded; the result completes at once
            // regardless of it.
            action();

            return Task.Delay(0);
        }

        public void Wrap(System.Func<Task> task)
        {
            this.Wrap(task());
        }

        public void Wrap(Task task)
        {
            if (!task.IsCompleted)
            {
                task.Wait();
            }
        }
    }
}
