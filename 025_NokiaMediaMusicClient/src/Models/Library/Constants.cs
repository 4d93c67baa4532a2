/*
 * Holds the letters a to z that seed the alphabet groups.
 */
namespace Nokia.Media.MusicClient.Models.Library {
    internal static class Constants
    {
        internal static readonly char[] AlphabetChars = "abcdefghijklmnopqrstuvwxyz".ToCharArray();

        /// <summary>
        /// GetUpperBound(0) is the last index, 25 for the 26 letters, not the length of the array.
        /// </summary>
        internal static int AlphabetCharCount
        {
            get
            {
                return AlphabetChars.GetUpperBound(0);
            }
        }
    }
}
