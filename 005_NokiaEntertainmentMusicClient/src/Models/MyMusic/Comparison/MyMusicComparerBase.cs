using System;

namespace Nokia.Entertainment.Music.Client.Models.MyMusic.Comparison
{
    /// <summary>
    /// Orders My Music entries by group key first (the '#' group before the letters), then the
    /// group's index card before its entries, then by what the subclass compares.
    /// </summary>
    internal abstract class MyMusicComparerBase : IMyMusicComparer
    {
        /// <summary>
        /// The letter group of a name: its first letter in lower case, or '#' when it does not
        /// start with a letter a-z (digits, symbols, empty).
        /// </summary>
        public static string GetKeyFromName(string name)
        {
            if (!string.IsNullOrEmpty(name))
            {
                string trimmed = name.TrimStart();
                char first = trimmed.Length > 0 ? char.ToLowerInvariant(trimmed[0]) : MyMusicComparerConstants.NumericKey;
                if (first >= 'a' && first <= 'z')
                {
                    return first.ToString();
                }
            }

            return MyMusicComparerConstants.NumericKey.ToString();
        }

        public abstract string GetKey(IMyMusicComparable comparable);

        public int Compare(IMyMusicComparable x, IMyMusicComparable y)
        {
            if (ReferenceEquals(x, y))
            {
                return 0;
            }

            if (x == null)
            {
                return -1;
            }

            if (y == null)
            {
                return 1;
            }

            int result = CompareText(GetKey(x), GetKey(y));
            if (result != 0)
            {
                return result;
            }

            if (x.IsIndexCard != y.IsIndexCard)
            {
                return x.IsIndexCard ? -1 : 1;
            }

            if (x.IsIndexCard)
            {
                return 0;
            }

            return CompareEntries(x, y);
        }

        protected abstract int CompareEntries(IMyMusicComparable x, IMyMusicComparable y);

        protected static int CompareText(string x, string y)
        {
            return string.Compare(x ?? string.Empty, y ?? string.Empty, StringComparison.OrdinalIgnoreCase);
        }
    }
}
