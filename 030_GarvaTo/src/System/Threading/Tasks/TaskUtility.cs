using System.Runtime.CompilerServices;
using System.Threading.Tasks;

namespace System.Threading.Tasks
{
    /// <summary>
    /// Helper methods for working with tasks.
    /// </summary>
    [CoverageExclude]
    public static class TaskUtility
    {
        /// <summary>
        /// Helper method to indicate that an operation will not be carried out.
        /// </summary>
        /// <returns>A task which has completed.</returns>
        public static Task NoOperation()
        {
            // A completed Task<int> also serves as a plain completed Task, so callers can await
            // this without any work being scheduled.
            return Task.FromResult(0);
        }

        /// <summary>
        /// Helper method to indicate that an operation of type T will not be carried out.
        /// </summary>
        /// <returns>A task which has completed containing <see langword="default(T)"/>.</returns>
        public static Task<T> NoOperation<T>()
        {
            // The result is default(T), so reference types give null and value types give their
            // zero value.
            return Task.FromResult<T>(default(T));
        }

        /// <summary>
        /// Helper method to indicate that an operation of type T will not be carried out.
        /// </summary>
        /// <param name="payload">The payload to return.</param>
        /// <returns>A task which has completed containing <paramref name="payload"/>.</returns>
        public static Task<T> NoOperation<T>(T payload)
        {
            return Task.FromResult<T>(payload);
        }

        /// <summary>
        /// Method used for marking tasks as intentionally fire-and-forget.
        /// </summary>
        /// <remarks>
        /// Pros:
        ///     - No need for <c>#pragma warning disable CS4014</c>.
        ///     - Easy to find uses while code reviewing.
        ///     - Simple intent communication to maintainers.
        /// Cons:
        ///     - Not a great name, but better than <c>_ = DoAsync();</c> that one time...
        /// </remarks>
        /// <param name="task"></param>
        public static void Forget(this Task task)
        {
            // Nothing here waits for the task or observes its result or exceptions; the call only
            // consumes the task so that the caller's "not awaited" warning goes away.
            task.ConfigureAwait(false);
        }
    }
}
