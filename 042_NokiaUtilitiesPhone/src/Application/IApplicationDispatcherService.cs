namespace Nokia.Utilities.Phone.Application
{
    using System;
    using System.Threading.Tasks;

    /// <summary>
    /// Moves work onto the UI thread or the thread pool, and ticks regularly on the UI thread.
    /// </summary>
    public interface IApplicationDispatcherService
    {
        /// <summary>Raised on the UI thread at a regular interval while the application runs.</summary>
        event EventHandler Tick;

        /// <summary>Runs the action on the thread pool.</summary>
        void ThreadPoolDispatch(Action action);

        /// <summary>Runs the action on the UI thread: at once when called there, else queued.</summary>
        void UiDispatch(Action action);

        /// <summary>Runs the asynchronous action on the UI thread; the task ends when the action's task ends.</summary>
        Task UiDispatchAsync(Func<Task> action);

        /// <summary>Queues the action on the UI thread, even when called there, so it runs after the current work.</summary>
        void UiLazyDispatch(Action action);
    }
}
