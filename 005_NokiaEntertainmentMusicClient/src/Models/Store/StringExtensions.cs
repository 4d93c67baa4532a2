using System.IO;
using System.Linq;
using System.Text;

namespace Nokia.Entertainment.Music.Client.Models.Store
{
    /// <summary>
    /// Helpers for building the music library's folder and file names from catalogue text.
    /// </summary>
    internal static class StringExtensions
    {
        /// <summary>
        /// An artist, album or track name made safe as one element of a path: characters a file
        /// name cannot hold become '_', and leading/trailing spaces and trailing dots are dropped
        /// (null gives an empty name).
        /// </summary>
        public static string SanitiseFileElement(string element)
        {
            if (string.IsNullOrEmpty(element))
            {
                return string.Empty;
            }

            var invalid = Path.GetInvalidFileNameChars().Concat(new[] { '<', '>', ':', '"', '/', '\\', '|', '?', '*' }).ToArray();
            var builder = new StringBuilder(element.Length);
            foreach (char c in element)
            {
                builder.Append(invalid.Contains(c) || char.IsControl(c) ? '_' : c);
            }

            return builder.ToString().Trim().TrimEnd('.').Trim();
        }
    }
}
