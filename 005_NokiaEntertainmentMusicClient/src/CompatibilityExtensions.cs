using System;
using System.Globalization;
using System.Threading.Tasks;
using Windows.Storage;

namespace Nokia.Entertainment.Music.Client
{
    /// <summary>
    /// Small helpers the app's code calls on framework types.
    /// </summary>
    internal static class CompatibilityExtensions
    {
        extension(DateTime? date)
        {
            /// <summary>
            /// The year of the date (0 when there is none).
            /// </summary>
            public int Year => date.HasValue ? date.Value.Year : 0;
        }

        /// <summary>
        /// Deletes the file; false when it could not be deleted (already gone, locked).
        /// </summary>
        public static async Task<bool> TryDeleteAsync(this IStorageItem file, StorageDeleteOption option)
        {
            try
            {
                await file.DeleteAsync(option);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// "the paper lanterns" gives "The Paper Lanterns" (each word capitalised in the current culture).
        /// </summary>
        public static string ToTitleCase(this string text)
        {
            return string.IsNullOrEmpty(text) ? text : CultureInfo.CurrentCulture.TextInfo.ToTitleCase(text);
        }

        /// <summary>
        /// The version a string holds ("1.2.3.4"), or null when it holds none.
        /// </summary>
        public static Version FromString(this string text)
        {
            Version version;
            return Version.TryParse(text, out version) ? version : null;
        }
    }
}
