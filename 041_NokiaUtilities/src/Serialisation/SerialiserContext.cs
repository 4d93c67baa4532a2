namespace Nokia.Utilities.Serialisation
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Nokia.Utilities.Threading;

    /// <summary>
    ///   Contains the locking functionality for serialisation
    /// </summary>
    /// <remarks>
    ///   Although inefficient, this implementation must lock the path itself and all children in the heirarchy.
    ///   This is because it is possible that a parent path will be locked for write whist a lock for read exists on a child path.
    ///   Wheras it is not currently possible to write to a locked file, since this would lock the directory in a 'ReadLock' situation,
    ///   deleting the folder or folder hierarchy is perfectly legitimate and will cause exceptions when subsequent file IO is requested.
    /// </remarks>
    public sealed class SerialiserContext : IDisposable
    {
        #region Fields

        /// <summary>
        /// The locks are held from construction until Dispose and released in the order they were
        /// taken.
        /// </summary>
        private readonly IList<IDisposable> _locks;

        #endregion

        #region Constructors and Destructors

        private SerialiserContext(IList<IDisposable> locks)
        {
            _locks = locks;
        }

        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// For "a\\b\\c" this gives ["a", "a\\b", "a\\b\\c"], from the root down. Only '\\' splits
        /// the path, so a path using '/' yields just itself. A separator at index 0 is skipped.
        /// </summary>
        public static string[] DecomposePath(string path)
        {
            var current = 0;
            var ixs = new List<int>();
            while (current >= 0)
            {
                current = path.IndexOf("\\", current + 1, StringComparison.OrdinalIgnoreCase);
                if (current > 0)
                {
                    ixs.Add(current);
                }
            }

            // Remove(ix) cuts the path at each separator, leaving each ancestor without a trailing
            // separator.
            var elements = ixs.Select(ix => path.Remove(ix)).Concat(new[] { path });

            return elements.ToArray();
        }

        public static SerialiserContext OpenForCopy(string fromPath, string toPath)
        {
            // The paths are locked in ordinal order, ancestors first, so two copies between the same
            // paths in opposite directions take their locks in the same order. A path the two share
            // (a common ancestor, or the destination above the source) is locked once.
            var paths = DecomposePath(fromPath).Concat(DecomposePath(toPath)).Distinct(StringComparer.Ordinal).OrderBy(p => p, StringComparer.Ordinal);
            var locks = paths.Select(p => p == toPath ? (IDisposable)new WriteLock(p) : new ReadLock(p)).ToList();
            return new SerialiserContext(locks);
        }

        public static SerialiserContext OpenForRead(string path)
        {
            var locks = BuildReadLocks(path);
            return new SerialiserContext(locks);
        }

        public static SerialiserContext OpenForWrite(string path)
        {
            var locks = BuildWriteLocks(path);
            return new SerialiserContext(locks);
        }

        /// <summary>
        /// Only reachable through IDisposable, which is why callers use this type in using blocks.
        /// </summary>
        void IDisposable.Dispose()
        {
            if (_locks != null)
            {
                foreach (var @lock in _locks)
                {
                    @lock.Dispose();
                }
            }
        }

        #endregion

        #region Methods

        private static List<IDisposable> BuildReadLocks(string path)
        {
            var paths = DecomposePath(path);
            var locks = paths.Select(p => (IDisposable)new ReadLock(p)).ToList();
            return locks;
        }

        private static List<IDisposable> BuildWriteLocks(string path)
        {
            var paths = DecomposePath(path);
            var lastItem = paths.Length - 1;
            // Ancestors get read locks and only the full path gets a write lock. This lets writers
            // under different children proceed at once, while a write on a folder still excludes
            // readers beneath it.
            var locks = paths.Select((p, i) => i == lastItem ? (IDisposable)new WriteLock(p) : new ReadLock(p)).ToList();
            return locks;
        }

        #endregion
    }
}
