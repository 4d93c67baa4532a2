using System;
using System.Collections.Generic;
using System.Threading;

namespace Nokia.Music.Features.Utilities.Threading
{
    /// <summary>
    /// Named semaphores (shared by name with the phone's background audio agent). Where the
    /// platform has no named semaphores (.NET on Linux/macOS throws PlatformNotSupportedException),
    /// one unnamed semaphore per name is kept for this process, so callers that share a name still
    /// share one counter inside the process. (Added for the tablet app's run on the stand-ins.)
    /// </summary>
    public static class SemaphoreFactory
    {
        private static readonly Dictionary<string, Semaphore> Local = new Dictionary<string, Semaphore>();

        public static Semaphore Create(int initialCount, int maximumCount, string name)
        {
            try
            {
                return new Semaphore(initialCount, maximumCount, name);
            }
            catch (PlatformNotSupportedException)
            {
                lock (Local)
                {
                    Semaphore semaphore;
                    if (!Local.TryGetValue(name, out semaphore))
                    {
                        semaphore = new Semaphore(initialCount, maximumCount);
                        Local[name] = semaphore;
                    }

                    return semaphore;
                }
            }
        }
    }
}
