namespace Nokia.Utilities.Threading
{
    using System.Collections.Concurrent;
    using System.Threading;

    /// <summary>
    /// Base class to create just one instance of a file and let all threads of the app read from it
    /// </summary>
    public class GlobalReadWriteLockBase
    {
        /// <summary>
        /// This is the semaphore's initial and maximum count. A writer takes every slot, and
        /// readers beyond this number block.
        /// </summary>
        protected const int MoreThanMaxNumberOfReadersEver = 3; // defined by maximumcount of the semaphore instance

        /// <summary>
        /// Named mutexes and semaphores (shared between processes on the phone) are not available on every
        /// platform .NET runs on, so the lock objects are kept per path in this process, shared by every
        /// lock taken on that path and never disposed.
        /// </summary>
        private static readonly ConcurrentDictionary<string, Mutex> Mutexes = new ConcurrentDictionary<string, Mutex>();

        private static readonly ConcurrentDictionary<string, Semaphore> Semaphores = new ConcurrentDictionary<string, Semaphore>();

        /// <summary>
        /// Create a new Mutex with the given path
        /// </summary>
        /// <param name="path">The path of  the mutex</param>
        /// <returns>The mutex</returns>
        protected Mutex BuildMutexForResource(string path)
        {
            // The same path always yields the same name, so every lock on that path in this process
            // shares one mutex.
            var mutex = Mutexes.GetOrAdd("Mutex." + path.Replace('\\', '.'), name => new Mutex(false));

            return mutex;
        }

        /// <summary>
        /// Create a new Semaphore with the giben path
        /// </summary>
        /// <param name="path">The path of the semaphore</param>
        /// <returns>The semaphore</returns>
        protected Semaphore BuildSemaphoreForResource(string path)
        {
            string semaphoreName = "Semaphore." + path.Replace('\\', '.');
            // Every lock on the same path shares one counter; a new one starts with all slots free.
            return Semaphores.GetOrAdd(semaphoreName, name => new Semaphore(MoreThanMaxNumberOfReadersEver, MoreThanMaxNumberOfReadersEver));
        }
    }
}
