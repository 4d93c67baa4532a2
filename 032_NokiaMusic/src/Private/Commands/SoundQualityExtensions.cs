namespace Nokia.Music.Private.Commands
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Nokia.Music.Types;

    /// <summary>
    /// Extension methods for working with <c>SoundQuality</c>.
    /// </summary>
    public static class SoundQualityExtensions
    {
        /// <summary>
        /// Converts <c>soundQuality</c> into a string for a service request.
        /// </summary>
        /// <param name="soundQuality">The sound quality.</param>
        /// <returns>The string name of the sound quality to include in a query string to the service.</returns>
        /// <exception cref="System.ArgumentOutOfRangeException">Thrown when an unexpected sound quality appears.</exception>
        public static string ToServiceString(this SoundQuality soundQuality)
        {
            // Maps exactly one value; combined flags or unknown values throw, unlike
            // ToServiceQueryString.
            switch (soundQuality)
            {
                case SoundQuality.Low:
                    return "low";

                case SoundQuality.High:
                    return "high";

                case SoundQuality.Clip:
                    return "clip";
                case SoundQuality.Medium:
                    return "medium";
                case SoundQuality.Normal:
                    return "normal";
                case SoundQuality.Auto:
                    return "auto";
                case SoundQuality.NonCellular:
                    return "noncellular";

                default:
                    // Reached for any value other than a single quality, including a combination
                    // of flags.
                    throw new ArgumentOutOfRangeException("soundQuality");
            }
        }

        /// <summary>
        /// Converts <c>soundQuality</c> into a set of query string parameters suitable for including in the service request.
        /// </summary>
        /// <param name="soundQuality">The sound quality.</param>
        /// <returns>The set of query string parameters to include in the service request.</returns>
        internal static KeyValuePair<string, string>[] ToServiceQueryString(this SoundQuality soundQuality)
        {
            // Each set flag adds its own "quality" pair, so Low|Clip gives two pairs in the order
            // low, clip.
            List<KeyValuePair<string, string>> pairs = new List<KeyValuePair<string, string>>();

            // In this context, SoundQuality is a flags enum so we can test for include flags.
            if (soundQuality.HasFlag(SoundQuality.Low))
            {
                pairs.Add(new KeyValuePair<string, string>("quality", "low"));
            }

            if (soundQuality.HasFlag(SoundQuality.High))
            {
                pairs.Add(new KeyValuePair<string, string>("quality", "high"));
            }

            if (soundQuality.HasFlag(SoundQuality.Clip))
            {
                pairs.Add(new KeyValuePair<string, string>("quality", "clip"));
            }

            if (soundQuality.HasFlag(SoundQuality.Medium))
            {
                pairs.Add(new KeyValuePair<string, string>("quality", "medium"));
            }

            if (soundQuality.HasFlag(SoundQuality.Normal))
            {
                pairs.Add(new KeyValuePair<string, string>("quality", "normal"));
            }

            if (soundQuality.HasFlag(SoundQuality.Auto))
            {
                pairs.Add(new KeyValuePair<string, string>("quality", "auto"));
            }

            if (soundQuality.HasFlag(SoundQuality.NonCellular))
            {
                pairs.Add(new KeyValuePair<string, string>("quality", "noncellular"));
            }

            // An input with none of these flags set yields an empty array.
            return pairs.ToArray();
        }
    }
}
