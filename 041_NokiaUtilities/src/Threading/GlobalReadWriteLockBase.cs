namespace Nokia.Utilities.Threading
{
    using System.Threading;

    /// <summary>
    /// Base class to create just one instance of a file and let all processes (of only one app) read from it
    /// </summary>
    public class GlobalReadWriteLockBase
    {
        /// <summary>
        /// This is the semaphore's initial and maximum count. A writer takes every slot, and
        /// readers beyond this number block.
        /// </summary>
        protected const int MoreThanMaxNumberOfReadersEver = 3; // defined by maximumcount of the semaphore instance

        /// <summary>
        /// Create a new Mutex with the given path
        /// </summary>
        /// <param name="path">The path of  the mutex</param>
        /// <returns>The mutex</returns>
        protected Mutex BuildMutexForResource(string path)
        {
            // The same path always yields the same name, so every process locking that path shares
            // one mutex.
            var mutex = MutexFactory.Create(false, "Mutex." + path.Replace('\\', '.'));

            return mutex;
        }

        /// <summary>
        /// Create a new Semaphore with the giben path
        /// </summary>
        /// <param name="path">The path of the semaphore</param>
        /// <returns>The semaphore</returns>
        protected Semaphore BuildSemaphoreForResource(string path)
        {
            // Unlike the mutex name, this name carries no version suffix, so all library versions
            // share this semaphore.
            string semaphoreName = "Semaphore." + path.Replace('\\', '.');
            Semaphore semaphore;
            // Opening an existing semaphore first makes every process share one counter. A newly
            // created one starts with all slots free.
            if (!Semaphore.TryOpenExisting(semaphoreName, out semaphore))
            {
                semaphore = new Semaphore(GlobalReadWriteLockBase.MoreThanMaxNumberOfReadersEver, MoreThanMaxNumberOfReadersEver, semaphoreName);
            }

            return semaphore;
        }
    }
}
