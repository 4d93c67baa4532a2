using System;
using System.Threading.Tasks;

namespace GarvaTo.Features
{
    /// <summary>
    /// This class is in PCL
    /// Previous arch used a dispatcher class that queued off actions, but became convoluted and difficult to maintain
    /// Now dispatcher is much simpler and platform specific versions can be given if required
    /// </summary>
    public sealed class SimpleDispatcher : IDispatcher
    {
        /// <summary>
        /// A completed task has nothing left to run, so it is not handed to Task.Run.
        /// </summary>
        public void ToBackground(Task task)
        {
            if (!task.IsCompleted)
            {
                Task.Run(() => task);
            }
        }

        public void ToBackground(Func<Task> taskFunc)
        {
            Task.Run(taskFunc);
        }

        public void ToBackground(Action task)
        {
            Task.Run(task);
        }

        /// <summary>
        /// Runs inline on the caller's thread; there is no marshalling to a UI thread.
        /// </summary>
        public void ToUi(Action action)
        {
            action();
        }

        public Task ToUiAsync(Action action)
        {
            action();
            return Task.FromResult(0);
        }

        /// <summary>
        /// Blocks the caller until the task finishes.
        /// </summary>
        public void ToUi(Func<Task> taskFunc)
        {
            var task = taskFunc();
            if (!task.IsCompleted)
            {
                task.Wait();
            }
        }

        public void ToUiLazy(Action action)
        {
            action();
        }

        public Task ToUiLazyAsync(Action action)
        {
            action();
            return TaskUtility.NoOperation();
        }

        /// <summary>
        /// The returned task is dropped, so its failures are not observed here.
        /// </summary>
        public void ToUiLazy(Func<Task> action)
        {
            action();
        }

        public Task ToUiLazyAsync(Func<Task> action)
        {
            action();
            // Returns a completed task regardless of whether the action's task has finished.
            return Task.Delay(0);
        }

        public void Wrap(Func<Task> task)
        {
            Wrap(task());
        }

        /// <summary>
        /// Blocks on an incomplete task; any fault surfaces as an AggregateException from Wait.
        /// </summary>
        public void Wrap(Task task)
        {
            if (!task.IsCompleted)
            {
                task.Wait();
            }
        }
    }
}
