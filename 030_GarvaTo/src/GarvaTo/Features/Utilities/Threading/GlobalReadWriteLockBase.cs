/*
 * Builds named operating-system synchronisation objects for a resource path, turning backslashes
 * into dots so the same path always yields the same name across processes. The mutex comes from
 * MutexFactory, and the semaphore reuses an existing one or creates one with three free slots.
 */
using System;
using System.Threading;

namespace GarvaTo.Features.Utilities.Threading
{
    public class GlobalReadWriteLockBase
    {
        protected Mutex BuildMutexForResource(string path)
        {
            return MutexFactory.Create(false, "Mutex." + path.Replace('\\', '.'));
        }

        /// <summary>
        /// Used as both the initial count and the maximum count, so up to three holders can enter
        /// together.
        /// </summary>
        protected const int MoreThanMaxNumberOfReadersEver = 3;

        protected Semaphore BuildSemaphoreForResource(string path)
        {
            var semaphoreName = "Semaphore." + path.Replace('\\', '.');
            Semaphore semaphore;
            if (!Semaphore.TryOpenExisting(semaphoreName, out semaphore))
            {
                semaphore = new Semaphore(MoreThanMaxNumberOfReadersEver, MoreThanMaxNumberOfReadersEver, semaphoreName);
            }
            return semaphore;
        }
    }
}
