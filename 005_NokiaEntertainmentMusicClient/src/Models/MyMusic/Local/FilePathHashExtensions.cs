namespace Nokia.Entertainment.Music.Client.Models.MyMusic.Local
{
    /// <summary>
    /// The id a file of the library is stored under: a 64-bit FNV-1a hash of its path, case
    /// folded (the file system ignores case), stable across runs.
    /// </summary>
    internal static class FilePathHashExtensions
    {
        private const ulong OffsetBasis = 14695981039346656037UL;
        private const ulong Prime = 1099511628211UL;

        public static long ToFastFilePathHash(this string path)
        {
            ulong hash = OffsetBasis;
            foreach (char c in (path ?? string.Empty).ToUpperInvariant())
            {
                hash ^= c;
                hash *= Prime;
            }

            return unchecked((long)hash);
        }
    }
}
