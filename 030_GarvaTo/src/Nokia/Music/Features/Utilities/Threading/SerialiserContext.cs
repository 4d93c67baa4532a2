namespace Nokia.Music.Features.Utilities.Threading
{
    #region Using Directives

    using System;
    using System.Collections.Generic;
    using System.Linq;

    #endregion

    /// <summary>
    /// The serialiser context.
    /// </summary>
    public sealed class SerialiserContext : IDisposable
    {
        #region Fields

        /// <summary>
        /// The locks.
        /// </summary>
        private readonly IList<IDisposable> _locks;

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="SerialiserContext"/> class.
        /// </summary>
        /// <param name="locks">
        /// The locks.
        /// </param>
        private SerialiserContext(IList<IDisposable> locks)
        {
            this._locks = locks;
        }

        #endregion

        #region Explicit Interface Methods

        /// <summary>
        /// The dispose.
        /// </summary>
        void IDisposable.Dispose()
        {
            if (this._locks != null)
            {
                // Locks are released in the order they were taken, from the outermost parent path
                // first.
                foreach (IDisposable @lock in this._locks)
                {
                    @lock.Dispose();
                }
            }
        }

        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// The open for copy.
        /// </summary>
        /// <param name="fromPath">
        /// The from path.
        /// </param>
        /// <param name="toPath">
        /// The to path.
        /// </param>
        /// <returns>
        /// The <see cref="SerialiserContext"/>.
        /// </returns>
        public static SerialiserContext OpenForCopy(string fromPath, string toPath)
        {
            // Locks are taken in ordinal path order, parents first, so copies in opposite directions
            // take them in the same order; each path is locked once, and every lock is held once
            // this returns.
            var paths = DecomposePath(fromPath).Concat(DecomposePath(toPath)).Distinct(StringComparer.Ordinal).OrderBy(p => p, StringComparer.Ordinal);
            List<IDisposable> locks = paths.Select(p => p == toPath ? (IDisposable)new WriteLock(p) : new ReadLock(p)).ToList();
            return new SerialiserContext(locks);
        }

        /// <summary>
        /// The open for read.
        /// </summary>
        /// <param name="path">
        /// The path.
        /// </param>
        /// <returns>
        /// The <see cref="SerialiserContext"/>.
        /// </returns>
        public static SerialiserContext OpenForRead(string path)
        {
            List<IDisposable> locks = BuildReadLocks(path);
            return new SerialiserContext(locks);
        }

        /// <summary>
        /// The open for write.
        /// </summary>
        /// <param name="path">
        /// The path.
        /// </param>
        /// <returns>
        /// The <see cref="SerialiserContext"/>.
        /// </returns>
        public static SerialiserContext OpenForWrite(string path)
        {
            List<IDisposable> locks = BuildWriteLocks(path);
            return new SerialiserContext(locks);
        }

        #endregion

        #region Methods

        /// <summary>
        /// The build read locks.
        /// </summary>
        /// <param name="path">
        /// The path.
        /// </param>
        /// <returns>
        /// The build read locks.
        /// </returns>
        private static List<IDisposable> BuildReadLocks(string path)
        {
            var parts = DecomposePath(path);

            // One read lock per path level, from the root down. Each constructor blocks until it
            // gets its slot.
            return parts.Select(p => new ReadLock(p)).ToList<IDisposable>();
        }

        /// <summary>
        /// The build write locks.
        /// </summary>
        /// <param name="path">
        /// The path.
        /// </param>
        /// <returns>
        /// The build write locks.
        /// </returns>
        private static List<IDisposable> BuildWriteLocks(string path)
        {
            var parts = DecomposePath(path);
            int lastItem = parts.Length - 1;

            // Only the full path gets a write lock; each parent gets a read lock, so writers to
            // different children of the same parent do not block each other.
            return parts.Select((p, i) => (i != lastItem) ? (IDisposable)new ReadLock(p) : new WriteLock(p)).ToList();
        }

        /// <summary>
        /// The decompose path.
        /// </summary>
        /// <param name="path">
        /// The path.
        /// </param>
        /// <returns>
        /// The path and each of its parent paths.
        /// </returns>
        private static string[] DecomposePath(string path)
        {
            // Collects the index of each backslash after the first character. A backslash at index
            // 0 is never used as a split point.
            var subPathPositions = new List<int>();
            int position = 0;

            while (position >= 0)
            {
                // This returns -1 once no backslash is left, which ends the loop.
                position = path.IndexOf("\\", position + 1, StringComparison.OrdinalIgnoreCase);
                if (position > 0)
                {
                    subPathPositions.Add(position);
                }
            }

            // Each prefix ends just before a backslash, then the full path is added last. For
            // example, "a\b\c" gives "a", "a\b" and "a\b\c"; a path with no backslash gives just
            // itself.
            return subPathPositions.Select(ix => path.Remove(ix)).Concat(new[] { path }).ToArray();
        }

        #endregion
    }
}
