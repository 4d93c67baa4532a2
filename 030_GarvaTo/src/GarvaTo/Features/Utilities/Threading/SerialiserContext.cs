/*
 * Locks a path together with each of its ancestors and releases them all on Dispose. Reading
 * read-locks every level, writing read-locks the ancestors and write-locks the path itself, and
 * copying write-locks the destination and read-locks everything else. Dispose releases the locks
 * in the order they were taken.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace GarvaTo.Features.Utilities.Threading
{
    public sealed class SerialiserContext : IDisposable
    {
        private readonly IList<IDisposable> _locks;

        private SerialiserContext(IList<IDisposable> locks)
        {
            this._locks = locks;
        }

        /// <summary>
        /// Splits at each backslash after the first character into cumulative prefixes that end
        /// with the full path: a\b\c gives a, a\b and a\b\c, and a path with no backslash gives
        /// only itself.
        /// </summary>
        private static string[] DecomposePath(string path)
        {
            var index = 0;
            var indices = new List<int>(5);

            while (index >= 0)
            {
                // The search starts one past the previous hit, so a backslash at position 0 is
                // never a split point; the loop ends when IndexOf returns -1, and an empty path
                // makes IndexOf throw because start index 1 is past its end.
                index = path.IndexOf(@"\", index + 1, StringComparison.OrdinalIgnoreCase);
                if (index > 0)
                {
                    indices.Add(index);
                }
            }

            return indices.Select(ix => path.Remove(ix)).Concat(new[] { path }).ToArray();
        }

        public static SerialiserContext OpenForCopy(string fromPath, string toPath)
        {
            // Paths are locked in ordinal order, ancestors first, so copies in opposite directions
            // take their locks in the same order; each path is locked once, and all locks are
            // acquired while this list is being built.
            var paths = DecomposePath(fromPath).Concat(DecomposePath(toPath)).Distinct(StringComparer.Ordinal).OrderBy(p => p, StringComparer.Ordinal);
            var locks = paths.Select(p => p == toPath ? (IDisposable) new WriteLock(p) : new ReadLock(p));
            return new SerialiserContext(locks.ToList());
        }

        public static SerialiserContext OpenForRead(string path)
        {
            var lockList = BuildReadLocks(path);
            return new SerialiserContext(lockList);
        }

        public static SerialiserContext OpenForWrite(string path)
        {
            var lockList = BuildWriteLocks(path);
            return new SerialiserContext(lockList);
        }

        /// <summary>
        /// Explicit interface implementation, so it is reached only through IDisposable, as a using
        /// block does.
        /// </summary>
        void IDisposable.Dispose()
        {
            if (this._locks != null)
            {
                foreach (var @lock in this._locks)
                {
                    @lock.Dispose();
                }
            }
        }

        private static List<IDisposable> BuildReadLocks(string path)
        {
            return DecomposePath(path).Select(p => new ReadLock(p)).ToList<IDisposable>();
        }

        private static List<IDisposable> BuildWriteLocks(string path)
        {
            var parts = DecomposePath(path);

            var lastItem = parts.Length - 1;
            // Only the last element, the full path, gets a WriteLock; every ancestor gets a
            // ReadLock.
            return parts.Select((part, i) => i != lastItem ? (IDisposable) new ReadLock(part) : new WriteLock(part)).ToList();
        }
    }
}
