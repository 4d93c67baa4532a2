namespace Nokia.Music.Features.Utilities.Threading
{
    using System.Threading;

    /// <summary>
    /// The global read write lock base.
    /// </summary>
    public class GlobalReadWriteLockBase
    {
        /// <summary>
        /// The more than max number of readers ever.
        /// </summary>
        protected const int MoreThanMaxNumberOfReadersEver = 3;

        /// <summary>
        /// The build mutex for resource.
        /// </summary>
        /// <param name="path">
        /// The path.
        /// </param>
        /// <returns>
        /// The <see cref="Mutex"/>.
        /// </returns>
        protected Mutex BuildMutexForResource(string path)
        {
            // Backslashes become dots, so a path maps to a single name for an OS-wide object.
            // MutexFactory also appends the assembly version to the name.
            return MutexFactory.Create(false, "Mutex." + path.Replace('\\', '.'));
        }

        /// <summary>
        /// The build semaphore for resource.
        /// </summary>
        /// <param name="path">
        /// The path.
        /// </param>
        /// <returns>
        /// The <see cref="Semaphore"/>.
        /// </returns>
        protected Semaphore BuildSemaphoreForResource(string path)
        {
            // Open the semaphore if it already exists so that every process shares one counter per
            // path; otherwise create it with all slots free.
            string semaphoreName = "Semaphore." + path.Replace('\\', '.');

            Semaphore result;
            // SemaphoreFactory: where named semaphores are not supported, TryOpenExisting throws.
            bool opened;
            try
            {
                opened = Semaphore.TryOpenExisting(semaphoreName, out result);
            }
            catch (System.PlatformNotSupportedException)
            {
                opened = false;
                result = null;
            }

            if (!opened)
            {
                // The semaphore count is both the limit on concurrent readers and the number of
                // slots a writer must take to hold the path alone. With the value 3, a fourth
                // reader blocks.
                result = SemaphoreFactory.Create(MoreThanMaxNumberOfReadersEver, MoreThanMaxNumberOfReadersEver, semaphoreName);
            }

            return result;
        }
    }
}
