using System;
using System.Threading.Tasks;

namespace GarvaTo.Features
{
    /// <summary>
    /// Moves work between the UI thread and background threads. The synchronous ToUi overloads
    /// block the caller, so calling them from a thread the UI is waiting on can deadlock. Prefer
    /// the Lazy or Async forms when the caller does not need the result straight away. The Wrap
    /// overloads swallow exceptions, so failures inside them are never seen by the caller.
    /// </summary>
    public interface IDispatcher
    {
        /// <summary>
        /// Executes the Task on a background thread synchronously
        /// </summary>
        /// <param name="task">Task to run</param>
        void ToBackground(Task task);

        /// <summary>
        /// Executes the task on a background thread synchronously
        /// </summary>
        /// <param name="task">Task or Lambda method to run</param>
        void ToBackground(Func<Task> task);

        /// <summary>
        /// Runs the action on the background thread treating it as though it's a Task.
        /// </summary>
        /// <param name="task">Action to run</param>
        void ToBackground(Action task);

        /// <summary>
        /// Executes the Task on the UI thread synchronously
        /// </summary>
        /// <param name="action">Action()</param>
        void ToUi(Action action);

        /// <summary>
        /// Awaitable UI Dispatcher for an async Action
        /// </summary>
        /// <param name="action">Task to run</param>
        /// <returns>Task</returns>
        Task ToUiAsync(Action action);

        /// <summary>
        /// Executes the Task on the UI thread synchronously
        /// </summary>
        /// <param name="task">Task</param>
        void ToUi(Func<Task> task);

        /// <summary>
        /// Executes the Task on the UI thread asynchronously, allowing other operations to proceed
        /// in the meantime.
        /// </summary>
        /// <param name="action">Action()</param>
        void ToUiLazy(Action action);

        /// <summary>
        /// Awaitable version of ToUiLazy which runs an Action on UI Thread but returns a task that can be awaited
        /// </summary>
        /// <param name="action">Action</param>
        /// <returns>Task</returns>
        Task ToUiLazyAsync(Action action);

        /// <summary>
        /// Executes the Task on the UI thread asynchronously, allowing other operations to proceed
        /// in the meantime.
        /// </summary>
        /// <param name="action">Task</param>
        void ToUiLazy(Func<Task> action);

        /// <summary>
        /// Awaitable version of ToUiLazy which runs an Action on UI Thread but returns a task that can be awaited
        /// </summary>
        /// <param name="action">Task</param>
        /// <returns>Task</returns>
        Task ToUiLazyAsync(Func<Task> action);

        /// <summary>
        /// Waits for a task (or lambda task) to complete with exception swallowing
        /// </summary>
        void Wrap(Func<Task> task);

        /// <summary>
        /// Waits for a task to complete with exception swallowing
        /// </summary>
        void Wrap(Task task);
    }
}
