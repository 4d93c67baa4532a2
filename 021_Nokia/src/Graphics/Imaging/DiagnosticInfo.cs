/*
 * Keeps process-wide 64-bit counters in pairs, one counting creations or allocations and one
 * counting disposals or frees. Every write goes through Interlocked.Increment and every exposed
 * read through Interlocked.Read, so concurrent callers neither lose increments nor see a
 * half-written value.
 */
using System.Threading;

namespace Nokia.Graphics.Imaging
{
    #pragma warning disable 169, 414

    internal static class DiagnosticInfo
    {
        /// <summary>
        /// Counters start at zero and only grow; comparing a pair, say 5 created and 3 disposed,
        /// gives a gap of 2.
        /// </summary>
        private static long m_createdCloseableBufferObjects;
        private static long m_disposedCloseableBufferObjects;

        private static long m_createdLockableMemoryObjects;
        private static long m_disposedLockableMemoryObjects;

        private static long m_allocedPinnedGCHandles;
        private static long m_freedPinnedGCHandles;

        public static void IncrementCreatedCloseableBufferObjects()
        {
            // The increment is atomic, so two threads bumping the counter at once add two, not
            // one.
            Interlocked.Increment(ref m_createdCloseableBufferObjects);
        }

        public static void IncrementDisposedCloseableBufferObjects()
        {
            Interlocked.Increment(ref m_disposedCloseableBufferObjects);
        }

        public static long CreatedCloseableBufferObjects
        {
            // Interlocked.Read is used because a plain long read is not guaranteed atomic on
            // 32-bit platforms.
            get { return Interlocked.Read(ref m_createdCloseableBufferObjects); }
        }

        public static long DisposedCloseableBufferObjects
        {
            get { return Interlocked.Read(ref m_disposedCloseableBufferObjects); }
        }

        public static void IncrementCreatedLockableMemoryObjects()
        {
            Interlocked.Increment(ref m_createdLockableMemoryObjects);
        }

        public static void IncrementDisposedLockableMemoryObjects()
        {
            Interlocked.Increment(ref m_disposedLockableMemoryObjects);
        }

        public static void IncrementAllocedPinnedGCHandles()
        {
            Interlocked.Increment(ref m_allocedPinnedGCHandles);
        }

        public static void IncrementFreedPinnedGCHandles()
        {
            Interlocked.Increment(ref m_freedPinnedGCHandles);
        }

        public static long AllocedPinnedGCHandles
        {
            get { return Interlocked.Read(ref m_allocedPinnedGCHandles); }
        }

        public static long FreedPinnedGCHandles
        {
            get { return Interlocked.Read(ref m_freedPinnedGCHandles); }
        }
    }

    #pragma warning restore 169, 414
}
